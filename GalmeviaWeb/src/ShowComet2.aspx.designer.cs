namespace Galmevia.Web
{
    public partial class ShowComet2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Galmevia.Web.JavascriptCometClientControl _jsCometClient;
    }
}
