/// <summary>
/// Two-letter language codes, one member per language, used to pick a Language.
/// </summary>
public enum LanguageEnum {
    en, sv, de, fr, es, pt, it, ru, th, id, zh, ja, ko
}
