/*
 * Runs an HTTP long-polling relay: each incoming request is parked in _waitingClients until a
 * message arrives, and is then answered once with it. A message comes either from a request with a
 * non-empty body or from the MessageLoop event that Main wires to SendMessage. SendMessage records
 * the message on the shared QueueMessage.Instance, takes every parked client out under the list's
 * lock, and answers each one as text or JSON according to its request's content type. Start must
 * run before any request is accepted, and each accept callback re-arms the next accept.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Galmevia.Web
{
    /// <summary>
    /// Long polling HTTP server: every request waits for the next message, from the queue or from
    /// another request's body, and is answered once with it.
    /// </summary>
    public class CometServer
    {
        /// <summary>
        /// Protected so subclasses can reach it; the test server uses this to close it.
        /// </summary>
        protected HttpListener _listener = new HttpListener();
        /// <summary>
        /// OnRequest runs on listener callback threads while SendMessage runs on whichever thread
        /// raises the event, so every access locks this list.
        /// </summary>
        protected List<Client> _waitingClients = new List<Client>();

        public CometServer(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public static void Main()
        {
            string prefix = ConfigurationManager.AppSettings["CometServer"];
            CometServer server = new CometServer(prefix);
            server.Start();

            MessageLoop messageLoop = new MessageLoop();
            messageLoop.SendMessageEvent += server.SendMessage;

            Trace.WriteLine("Comet server listening on " + prefix);
            // The listener's callbacks and the event handler run on other threads, so the main
            // thread only has to stay alive.
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            // Only the first accept starts here; OnRequest queues each later one.
            _listener.BeginGetContext(OnRequest, null);
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context = _listener.EndGetContext(result);
            // Re-armed before this body is read, so the next request is accepted while this one is
            // still being handled.
            _listener.BeginGetContext(OnRequest, null);

            Request request = new Request();
            string contentType = context.Request.ContentType;
            // For example, "application/json; charset=utf-8" gives json, and a missing header
            // gives text; the match is case-sensitive, so "JSON" gives text.
            request.Format = contentType != null && contentType.Contains("json") ? MessageFormat.json : MessageFormat.text;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
            {
                request.Body = reader.ReadToEnd();
            }

            Client client = new Client { Context = context, Request = request };
            lock (_waitingClients)
            {
                // The client is added before its own body is relayed, so whoever posts a message
                // also receives it as their reply.
                _waitingClients.Add(client);
            }

            // An empty body is only a wait; nothing is sent.
            if (request.Body.Length > 0)
            {
                SendMessage(this, new SendMessageEventArgs { Request = request, Client = client, Timestamp = DateTime.Now, Message = request.Body });
            }
        }

        /// <summary>
        /// Handles SendMessageEvent: keeps the message and answers every waiting client once.
        /// </summary>
        public void SendMessage(object sender, SendMessageEventArgs args)
        {
            CometMessage cometMessage = new CometMessage { Message = args.Message, Timestamp = args.Timestamp };
            QueueMessage queueMessage = QueueMessage.Instance;
            // The latest message and its time are kept on the shared instance, which the tests
            // read back.
            queueMessage.Message = args.Message;
            queueMessage.LastUpdated = args.Timestamp;
            lock (queueMessage.Messages)
            {
                queueMessage.Messages.Add(cometMessage);
            }

            List<Client> clients;
            lock (_waitingClients)
            {
                // The list is copied and cleared in one locked step, so each client is answered
                // exactly once. Requests that arrive during the writes below wait for the next
                // message.
                clients = new List<Client>(_waitingClients);
                _waitingClients.Clear();
            }

            byte[] textBody = Encoding.UTF8.GetBytes(cometMessage.Message);
            // Both bodies are encoded once and reused for every client. JavaScriptSerializer
            // writes Message, then Timestamp in its "\/Date(ms)\/" form.
            byte[] jsonBody = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(cometMessage));
            foreach (Client client in clients)
            {
                bool json = client.Request.Format == MessageFormat.json;
                byte[] body = json ? jsonBody : textBody;
                try
                {
                    HttpListenerResponse response = client.Context.Response;
                    response.StatusCode = (int)Status.OK;
                    response.ContentType = json ? "application/json" : "text/plain";
                    // Set before the first write, because the headers are sent when writing
                    // starts.
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                    response.Close();
                }
                catch (Exception ex)
                {
                    // The client went away; the others are still answered.
                    Trace.WriteLine(ex.Message, "COMET Server");
                }
            }
        }
    }
}
