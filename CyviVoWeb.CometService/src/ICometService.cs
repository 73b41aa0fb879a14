/*
 * Pairs the Send operation clients call with the Receive callback the service invokes.
 */
using System.ServiceModel;

namespace CyviVo.Web
{
    [ServiceContract(CallbackContract=typeof(ICometClient), Namespace="CyviVo.Web")]
    public interface ICometService
    {
        [OperationContract]
        void Send(CompositeType msg);
    }

    [ServiceContract]
    public interface ICometClient
    {
        /// <summary>
        /// One-way, so no reply is awaited.
        /// </summary>
        [OperationContract(IsOneWay=true)]
        void Receive(CompositeType msg);
    }
}
