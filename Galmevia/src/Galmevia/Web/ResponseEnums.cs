using System;

namespace Galmevia.Web
{
    // What response code to send
    public enum Status
    {
        /// <summary>
        /// Values match HTTP status codes, so a cast to int gives the code to send.
        /// </summary>
        OK = 200,
        NotAuthorized = 401,
        NotFound = 404,
        InternalServerError = 500
    }

    // What type of authentication is in use (if any)
    public enum AuthType
    {
        /// <summary>
        /// None is the default value, so a new AuthConfig has no authentication.
        /// </summary>
        None,
        Basic,
        Digest
    }

    // For information related to Auth settings
    public struct AuthConfig
    {
        public AuthType Type;
        public string Username;
        public string Password;
        public string Realm;
    }

    public enum MessageFormat { text, xml, json, querystring }
}
