/*
 * Carries one message with its timestamp, request and client to SendMessage event handlers.
 */
using System;

namespace Galmevia.Web
{
    // Arguments for the SendMessage event.
    public class SendMessageEventArgs : EventArgs
    {
        public Request Request { get; set; }
        public DateTime Timestamp { get; set; }
        public Client Client { get; set; }
        public string Message { get; set; }
    }
}
