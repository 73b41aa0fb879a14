using System;
using System.Configuration;
using System.Diagnostics;
using System.Messaging;
using System.Threading;

namespace Galmevia.Web
{
    /// <summary>
    /// Starts its own receive thread as soon as it is constructed, so a listener must subscribe
    /// quickly or it misses the first messages.
    /// </summary>
    public class MessageLoop
    {
        protected MessageQueue _intranetBannerQueue;
        protected TraceSwitch _traceSwitch;
        protected Thread _messageHandlingThread = null;

        public MessageLoop()
        {
            _traceSwitch = new TraceSwitch("TraceLevelSwitch", "Comet Tracing");
            string queueName = ConfigurationManager.AppSettings["IntranetBannerQueue"];

            Trace.WriteLineIf(_traceSwitch.TraceInfo, "Intranet queue name: " + queueName);

            // Get an instance of the queue.
            _intranetBannerQueue = new MessageQueue(queueName);

            Trace.WriteLineIf(_traceSwitch.TraceInfo, "New message queue instance created.");

            // Create a new thead and put the message loop into it.
            _messageHandlingThread = new Thread(new ThreadStart(messageLoop));

            // Start the thread.
            _messageHandlingThread.Start();
        }

        /// <summary>
        /// Runs until receiving from the queue fails; after that is logged the thread ends and no
        /// more messages are received.
        /// </summary>
        private void messageLoop()
        {
            try
            {
                // Loop forever.
                while (true)
                {
                    Trace.WriteLineIf(_traceSwitch.TraceInfo, "Awaiting message from the message queue.");

                    // Wait for a new message to arrive.
                    Message queueMessage = _intranetBannerQueue.Receive();

                    Trace.WriteLineIf(_traceSwitch.TraceInfo, "Message retrieved from the message queue.");

                    try
                    {
                        // Put event arguments into a new instance.
                        SendMessageEventArgs args = new SendMessageEventArgs();
                        // This is local time at receipt, not the time the message was sent.
                        args.Timestamp = DateTime.Now;

                        // The queue is always XML, not TEXT!!
                        queueMessage.Formatter = new XmlMessageFormatter(new Type[] { typeof(string) });
                        // The formatter must be set before Body is read, or the body cannot be
                        // deserialized as a string.
                        string messageBody = queueMessage.Body.ToString();
                        args.Message = messageBody;

                        // Copy the event to local variable to avoid null reference.
                        SendMessageEventHandler localSendMessageEvent = SendMessageEvent;

                        // Determine whether there are listeners for the event.
                        if (localSendMessageEvent != null)
                        {
                            // Handlers run on the receive thread, so a slow handler delays the loop.
                            localSendMessageEvent(this, args);
                            Trace.WriteLineIf(_traceSwitch.TraceVerbose, "Message loop raised SendMessage event.");
                        }

                        Trace.WriteLineIf(_traceSwitch.TraceInfo, "Message is: " + messageBody);
                    }
                    catch (Exception ex)
                    {
                        // A message that cannot be read or handled is logged and skipped.
                        Trace.WriteLineIf(_traceSwitch.TraceError, ex.ToString(), "COMET Server");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged only when the trace switch is at Error level or higher.
                Trace.WriteLineIf(_traceSwitch.TraceError, ex.ToString(), "COMET Server");
            }
        }

        // The delegate for the connected event.
        public delegate void SendMessageEventHandler(object sender, SendMessageEventArgs args);

        // The event for sending messages.
        public event SendMessageEventHandler SendMessageEvent;
    }
}
