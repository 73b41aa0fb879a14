/*
 * Holds the message payload passed from Send to each registered client's Receive; only the two
 * DataMember properties are serialized.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace CyviVo.Web
{
    [DataContract]
    public class CompositeType
    {
        /// <summary>
        /// Defaults apply to instances built with new.
        /// </summary>
        bool boolValue = true;
        string stringValue = "Hello ";

        [DataMember]
        public bool BoolValue
        {
            get { return boolValue; }
            set { boolValue = value; }
        }

        [DataMember]
        public string StringValue
        {
            get { return stringValue; }
            set { stringValue = value; }
        }
    }

}
