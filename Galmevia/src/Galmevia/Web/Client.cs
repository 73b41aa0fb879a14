using System;
using System.Net;

namespace Galmevia.Web
{
    // An HTTP client waiting for the next message.
    public class Client
    {
        public HttpListenerContext Context { get; set; }
        public Request Request { get; set; }
    }
}
