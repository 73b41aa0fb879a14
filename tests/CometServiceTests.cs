/*
 * Hosts the comet service on a local net.tcp endpoint with no security and connects two duplex
 * clients, each holding a Callback that records the strings it is sent. The test checks that every
 * message sent by either client reaches every client still connected, the sender included, and
 * that an aborted client gets nothing sent after it left.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using CyviVo.Web;
using Galmevia.Web.CometService;
using Xunit;

namespace Tests
{
    public class CometServiceTests
    {
        private class Callback : ICometServiceCallback
        {
            /// <summary>
            /// Callbacks can arrive on threads other than the test's, so additions are made under a
            /// lock on this list.
            /// </summary>
            public List<string> Received = new List<string>();

            public void Receive(Galmevia.Web.CometService.CompositeType msg)
            {
                lock (Received)
                {
                    Received.Add(msg.StringValue);
                }
            }
        }

        [Fact]
        public void EachSentMessageReachesEveryRegisteredClient()
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            EndpointAddress address = new EndpointAddress("net.tcp://localhost:8524/CometService");
            ServiceHost host = new ServiceHost(typeof(CometService));
            host.AddServiceEndpoint(typeof(CyviVo.Web.ICometService), binding, address.Uri);
            host.Open();
            try
            {
                Callback first = new Callback();
                Callback second = new Callback();
                CometServiceClient firstClient = new CometServiceClient(new InstanceContext(first), binding, address);
                CometServiceClient secondClient = new CometServiceClient(new InstanceContext(second), binding, address);

                firstClient.Send(new Galmevia.Web.CometService.CompositeType { StringValue = "one" });
                secondClient.Send(new Galmevia.Web.CometService.CompositeType { StringValue = "two" });
                firstClient.Send(new Galmevia.Web.CometService.CompositeType { StringValue = "three" });
                // Waits so that "three" reaches the first client before its channel is torn down.
                Thread.Sleep(1000);
                firstClient.Abort();
                Thread.Sleep(1000);
                // Only the second client is still connected, so "four" should reach it alone, as
                // the two assertions below check.
                secondClient.Send(new Galmevia.Web.CometService.CompositeType { StringValue = "four" });
                Thread.Sleep(1000);

                // The second client is expected to have "two", "three" and "four" but not "one",
                // even though "one" was the first message the service received.
                Assert.Equal(new[] { "one", "two", "three" }, first.Received);
                Assert.Equal(new[] { "two", "three", "four" }, second.Received);
                secondClient.Abort();
            }
            finally
            {
                // Closing the host in finally frees port 8524 even when an assertion fails.
                host.Close();
            }
        }
    }
}
