namespace Galmevia.Web
{
    public partial class ShowComet3
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Galmevia.Web.JsonCometClientControl _jsonCometClient;
    }
}
