// Example host: the service's own host (IIS, CometService.svc) is not here, and Mono's WCF has no
// duplex over HTTP, so this opens CometService from App.config over NetTcpBinding and waits.
using System;
using System.ServiceModel;
using System.Threading;

namespace CyviVo.Web
{
    public class Program
    {
        public static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(CometService));
            host.Open();
            Console.WriteLine("CometService listening on " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
