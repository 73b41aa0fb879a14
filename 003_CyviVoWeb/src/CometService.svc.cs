using System.Collections.Generic;
using System.ServiceModel;

namespace CyviVo.Web
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class CometService : ICometService
    {
        protected List<ICometClient> _clients = new List<ICometClient>();

        public void Send(CompositeType msg)
        {
            // The caller is added before the loop, so the sender also receives its own message.
            _clients.Add(OperationContext.Current.GetCallbackChannel<ICometClient>());

            foreach (ICometClient client in _clients)
            {
                // Each registered channel gets the same msg instance.
                client.Receive(msg);
            }
        }
    }
}
