/*
 * A parameterless void delegate, for example SocialMedia.Open's success handler.
 */
namespace Lanravex.Data.Events {
    public delegate void Callback();
}
