namespace Advise.Authentication.Proxies
{
    /// <summary>
    /// Session tokens as the services take them.
    /// </summary>
    public static class TokenHelper
    {
        /// <summary>
        /// Prefix a token may carry where it is handed on as text ("Token:&lt;token&gt;").
        /// </summary>
        public const string Prefix = "Token:";

        /// <summary>
        /// The token without its prefix; null stays null.
        /// </summary>
        public static string RemovePrefix(string token)
        {
            return token != null && token.StartsWith(Prefix) ? token.Substring(Prefix.Length) : token;
        }
    }
}
