namespace Galmevia.Web
{
    public partial class CallDuplexService
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
