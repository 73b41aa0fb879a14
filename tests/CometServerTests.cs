/*
 * Starts a CometServer and a MessageLoop wired as Main wires them, on the queue named by
 * IntranetBannerQueue, and exercises them end to end. A test parks long-poll requests with Post,
 * then either sends to the queue or posts a body, and awaits the replies. The fixture drains the
 * queue before starting, so messages left from earlier runs cannot answer this run's waiting
 * requests. Dispose stops the loop before closing the listener. The static Queue and
 * QueueMessage.Instance are shared by every test here, including MessageProcessorTests.
 */
using System;
using System.Configuration;
using System.IO;
using System.Messaging;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CyviVo.Web;
using Galmevia.Web;
using Xunit;

namespace Tests
{
    // The comet server as its Main joins it, on the CometServer setting, with the queue relay.
    public class CometServerFixture : IDisposable
    {
        /// <summary>
        /// Exposes the base class's _messageHandlingThread so Dispose can end it.
        /// </summary>
        private class TestMessageLoop : MessageLoop
        {
            // Mono at times loses an abort sent while the thread waits in Receive: abort until it ends.
            public void Abort()
            {
                do
                {
                    _messageHandlingThread.Abort();
                }
                while (!_messageHandlingThread.Join(1000));
            }
        }

        private class TestCometServer : CometServer
        {
            /// <summary>
            /// Uses the same setting Main reads, so the tests reach the server at the same prefix.
            /// </summary>
            public TestCometServer() : base(ConfigurationManager.AppSettings["CometServer"]) { }
            public void Close() { _listener.Close(); }
            /// <summary>
            /// Takes the same lock the server uses, so the count never reads the list in the middle
            /// of a change.
            /// </summary>
            public int WaitingClients { get { lock (_waitingClients) { return _waitingClients.Count; } } }
        }

        private readonly TestCometServer _server = new TestCometServer();
        private readonly TestMessageLoop _messageLoop;

        public static MessageQueue Queue = new MessageQueue(ConfigurationManager.AppSettings["IntranetBannerQueue"]);

        public CometServerFixture()
        {
            // Runs before the loop exists, so leftover messages are consumed here instead of being
            // relayed to this run's waiting requests.
            Drain();
            _server.Start();
            _messageLoop = new TestMessageLoop();
            _messageLoop.SendMessageEvent += _server.SendMessage;
        }

        // Takes what earlier runs left on the queue; Purge fails where no receive has declared it yet.
        public static void Drain()
        {
            try
            {
                // The loop ends only when Receive throws, normally when no message arrives within
                // 200 ms.
                while (true)
                {
                    Queue.Receive(TimeSpan.FromMilliseconds(200));
                }
            }
            catch (MessageQueueException)
            {
            }
        }

        // Waits until that many requests wait at the comet server, at most ten seconds.
        public void AwaitClients(int count)
        {
            // Checks at most 100 times, 100 ms apart, which gives the ten seconds. If the count is
            // not reached, it returns silently and the assertions that follow fail.
            for (int tries = 0; _server.WaitingClients < count && tries < 100; tries++)
            {
                Thread.Sleep(100);
            }
        }

        // Sends as CallComet.aspx does.
        public static void SendToQueue(string text)
        {
            // The string is serialized as XML, with string declared as the body's type.
            Queue.Send(new System.Messaging.Message(text, new XmlMessageFormatter(new Type[] { typeof(string) })));
        }

        // Posts to the comet server and waits there for the reply.
        public static Task<string> Post(string url, string body, string contentType)
        {
            // Runs on the pool because UploadString blocks until the comet server answers.
            Task<string> reply = Task.Run(() =>
            {
                WebClient client = new WebClient { Encoding = Encoding.UTF8 };
                client.Headers[HttpRequestHeader.ContentType] = contentType;
                return client.UploadString(url, body);
            });
            // The pause gives the request time to be parked before the caller sends a message;
            // otherwise the message could be relayed before anyone waits for it.
            Thread.Sleep(500);
            return reply;
        }

        public void Dispose()
        {
            _messageLoop.Abort();
            _server.Close();
        }
    }

    public class CometServerTests : IClassFixture<CometServerFixture>
    {
        private static readonly string CometUrl = ConfigurationManager.AppSettings["CometServer"];

        [Fact]
        public async Task QueuedMessageReachesWaitingClientsAsTextAndJson()
        {
            Task<string> text = CometServerFixture.Post(CometUrl, "", "text/plain");
            // Both bodies are empty, so both requests only wait. The second asks for JSON.
            Task<string> json = CometServerFixture.Post(CometUrl, "", "application/json; charset=utf-8");

            CometServerFixture.SendToQueue("queued banner");

            Assert.Equal("queued banner", await text);
            // The JSON reply lists Message first and then Timestamp in its Date form.
            Assert.StartsWith("{\"Message\":\"queued banner\",\"Timestamp\":\"\\/Date(", await json);
            Assert.Equal("queued banner", QueueMessage.Instance.Message);
            Assert.Equal("queued banner", QueueMessage.Instance.Messages[QueueMessage.Instance.Messages.Count - 1].Message);
        }

        [Fact]
        public async Task PostedMessageReachesItsSenderAndOtherClients()
        {
            Task<string> waiting = CometServerFixture.Post(CometUrl, "", "text/plain");
            // The poster is parked before its own body is relayed, so it and the earlier waiter
            // both get the banner.
            Task<string> sender = CometServerFixture.Post(CometUrl, "posted banner", "text/plain");

            Assert.Equal("posted banner", await sender);
            Assert.Equal("posted banner", await waiting);
        }

        [Fact]
        public async Task UnreadableQueueMessageIsSkipped()
        {
            Task<string> text = CometServerFixture.Post(CometUrl, "", "text/plain");

            // The body is raw bytes rather than XML. The test expects the waiting request to
            // receive only the message that follows it.
            CometServerFixture.Queue.Send(new System.Messaging.Message { BodyStream = new MemoryStream(Encoding.UTF8.GetBytes("plain text, not XML")) });
            CometServerFixture.SendToQueue("banner after it");

            Assert.Equal("banner after it", await text);
        }
    }

    public class MessageProcessorTests
    {
        private class TestMessageProcessor : MessageProcessor
        {
            /// <summary>
            /// Returns true only if the thread ends within ten seconds.
            /// </summary>
            public bool Join() { return _msgQueueThread.Join(TimeSpan.FromSeconds(10)); }
        }

        [Fact]
        public void TakesOneMessageOffTheQueue()
        {
            // Empties the queue first, so the one message sent is the only one there.
            CometServerFixture.Drain();
            CometServerFixture.SendToQueue("processed banner");

            Assert.True(new TestMessageProcessor().Join());
        }
    }
}
