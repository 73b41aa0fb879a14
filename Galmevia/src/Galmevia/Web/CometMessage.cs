using System;

namespace Galmevia.Web
{
    // One message as QueueMessage.Messages keeps it and a JSON client receives it.
    public class CometMessage
    {
        public string Message { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
