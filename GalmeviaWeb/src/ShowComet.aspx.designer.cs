namespace Galmevia.Web
{
    public partial class ShowComet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label _receivedMsgLabel;
    }
}
