using System;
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
            // The caller is added once, before the loop, so the sender also receives its own message.
            string sessionId = OperationContext.Current.SessionId;
            if (!_clients.Exists(client => ((IContextChannel)client).SessionId == sessionId))
            {
                _clients.Add(OperationContext.Current.GetCallbackChannel<ICometClient>());
            }

            foreach (ICometClient client in _clients.ToArray())
            {
                // Each registered channel gets the same msg instance; one whose caller has gone is
                // dropped.
                try
                {
                    client.Receive(msg);
                }
                catch (Exception)
                {
                    _clients.Remove(client);
                }
            }
        }
    }
}
