/*
 * Empty page code-behind hosting a JavascriptCometClientControl, whose load registers the
 * getResponse call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
    public partial class ShowComet2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
