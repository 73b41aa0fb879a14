namespace Galmevia.Web
{
    public partial class JqueryJsonCometClientControl
    {
        protected global::System.Web.UI.WebControls.Label _receivedMsgLabel;
    }
}
