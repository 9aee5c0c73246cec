/*
 * The fixed set of supported languages. Each one ties together an ISO code, a LanguageEnum value,
 * a debug key and one or more Unity SystemLanguage values. The static constructor fills the lookup
 * tables from ALL and throws if two languages share an enum value or a system language.
 * ForSystemLanguage falls back to English for unmapped system languages and stores that fallback,
 * while ForEnum looks languages up by enum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lanravex.Utilities.Core {
    
    public class Language {
        
        public static Language EN;
        public static Language SV;
        public static Language DE;
        public static Language FR;
        public static Language ES;
        public static Language PT;
        public static Language IT;
        public static Language RU;
        public static Language TH;
        public static Language ID;
        public static Language ZH;
        public static Language JA;
        public static Language KO;
        
        /// <summary>
        /// The named fields are assigned inside this initializer. Array order sets the Tab cycling
        /// order in LanguageToggle.
        /// </summary>
        public static Language[] ALL = {
            EN = new Language("en", LanguageEnum.en, KeyCode.Alpha1, SystemLanguage.English),
            SV = new Language("sv", LanguageEnum.sv, KeyCode.Alpha2, SystemLanguage.Swedish),
            DE = new Language("de", LanguageEnum.de, KeyCode.Alpha3, SystemLanguage.German),
            FR = new Language("fr", LanguageEnum.fr, KeyCode.Alpha4, SystemLanguage.French),
            ES = new Language("es", LanguageEnum.es, KeyCode.Alpha5, SystemLanguage.Spanish),
            PT = new Language("pt", LanguageEnum.pt, KeyCode.Alpha6, SystemLanguage.Portuguese),
            IT = new Language("it", LanguageEnum.it, KeyCode.Alpha7, SystemLanguage.Italian),
            RU = new Language("ru", LanguageEnum.ru, KeyCode.Alpha8, SystemLanguage.Russian),
            TH = new Language("th", LanguageEnum.th, KeyCode.Alpha9, SystemLanguage.Thai),
            ID = new Language("id", LanguageEnum.id, KeyCode.Alpha0, SystemLanguage.Indonesian),
            ZH = new Language("zh", LanguageEnum.zh, KeyCode.Q,
                SystemLanguage.Chinese, SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional
            ),
            JA = new Language("ja", LanguageEnum.ja, KeyCode.W, SystemLanguage.Japanese),
            KO = new Language("ko", LanguageEnum.ko, KeyCode.E, SystemLanguage.Korean),
        };

        /// <summary>
        /// Field initializers run in textual order before the static constructor, so both tables
        /// exist, empty, when it fills them.
        /// </summary>
        private static Dictionary<SystemLanguage, Language> PER_SYSTEM_LANGUAGE = new Dictionary<SystemLanguage, Language>();
        private static Dictionary<LanguageEnum, Language> PER_ENUM = new Dictionary<LanguageEnum, Language>();
        
        public readonly string isoCode;
        public readonly LanguageEnum enumValue;
        /// <summary>
        /// The key LanguageToggle listens for to switch directly to this language.
        /// </summary>
        public readonly KeyCode toggleKeyCode;
        
        private readonly SystemLanguage[] systemLanguages;

        private Language(string isoCode, LanguageEnum enumValue, KeyCode toggleKeyCode,
            params SystemLanguage[] systemLanguages) {
            // Every language must map from at least one system language.
            if (systemLanguages.Length < 1) {
                throw new SystemException("At least one SystemLanguage needs to be specified");
            }
            
            this.isoCode = isoCode;
            this.enumValue = enumValue;
            this.toggleKeyCode = toggleKeyCode;
            this.systemLanguages = systemLanguages;
        }

        /// <summary>
        /// Runs once, on first use of Language. If a duplicate makes it throw, the runtime fails
        /// every later use of the type with TypeInitializationException.
        /// </summary>
        static Language() {
            foreach (Language language in ALL) {
                if (PER_ENUM.ContainsKey(language.enumValue)) {
                    throw new SystemException("Several languages mapping to same enum value: " + language.enumValue);
                }
                PER_ENUM.Add(language.enumValue, language);
                // Chinese maps from three system languages, so all of them resolve to ZH.
                foreach (SystemLanguage systemLanguage in language.systemLanguages) {
                    if (PER_SYSTEM_LANGUAGE.ContainsKey(systemLanguage)) {
                        throw new SystemException("Several languages mapping to same system language: " + systemLanguage);
                    }
                    PER_SYSTEM_LANGUAGE.Add(systemLanguage, language);
                }
            }
        }
        
        public static Language ForSystemLanguage(SystemLanguage systemLanguage) {
            // An unlisted system language, such as SystemLanguage.Dutch, is added mapped to EN, so
            // later calls find it directly.
            if (!PER_SYSTEM_LANGUAGE.ContainsKey(systemLanguage)) {
                PER_SYSTEM_LANGUAGE.Add(systemLanguage, EN);
            }
            return PER_SYSTEM_LANGUAGE[systemLanguage];
        }
        
        public static Language ForEnum(LanguageEnum langEnum) {
            // A value that appears nowhere in ALL throws KeyNotFoundException.
            return PER_ENUM[langEnum];
        }
        
    }
    
}
