using System;

namespace Galmevia.Web
{
    // What the comet server read from one HTTP request.
    public class Request
    {
        /// <summary>
        /// json when the request's content type is JSON, text otherwise.
        /// </summary>
        public MessageFormat Format { get; set; }

        /// <summary>
        /// The posted text; empty when the request has no body.
        /// </summary>
        public string Body { get; set; }
    }
}
