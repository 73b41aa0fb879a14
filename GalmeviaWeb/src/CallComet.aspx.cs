/*
 * When the button is clicked, sends the text box contents as one message to the queue whose path
 * comes from the IntranetBannerQueue app setting; Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Messaging;
using System.Configuration;

namespace Galmevia.Web
{
    public partial class CallComet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void _sendMsgButton_Click(object sender, EventArgs e)
        {
            try
            {
                string queueName = ConfigurationManager.AppSettings["IntranetBannerQueue"];
                MessageQueue messageQueue = new MessageQueue(queueName);
                string cometMsg = _sendCometMsgTextBox.Text;

                // XmlMessageFormatter with string as its only target type writes the body as
                // serialized XML, so a reader needs a formatter that accepts string.
                System.Messaging.Message message = new System.Messaging.Message(cometMsg,
                            new System.Messaging.XmlMessageFormatter(new Type[] { typeof(string) }));

                messageQueue.Send(message);
                messageQueue.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception from reading the setting, opening the queue or sending is written
                // into the page response rather than rethrown.
                Response.Write(ex.ToString());
            }
        }
    }
}
