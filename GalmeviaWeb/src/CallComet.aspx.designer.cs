namespace Galmevia.Web
{
    public partial class CallComet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox _sendCometMsgTextBox;
        protected global::System.Web.UI.WebControls.Button _sendMsgButton;
    }
}
