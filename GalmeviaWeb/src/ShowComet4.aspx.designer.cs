namespace Galmevia.Web
{
    public partial class ShowComet4
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Galmevia.Web.JqueryJsonCometClientControl _jqueryjsonCometClient;
    }
}
