namespace Galmevia.Web
{
    public partial class JsonCometClientControl
    {
        protected global::System.Web.UI.WebControls.Label _receivedMsgLabel;
    }
}
