/*
 * Empty page code-behind hosting a JqueryJsonCometClientControl, whose load registers the
 * getResponse call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
    public partial class ShowComet4 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
