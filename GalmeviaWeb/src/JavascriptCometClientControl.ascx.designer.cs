namespace Galmevia.Web
{
    public partial class JavascriptCometClientControl
    {
        protected global::System.Web.UI.WebControls.Label _receivedMsgLabel;
    }
}
