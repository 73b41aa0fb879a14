/*
 * Page code-behind with no load logic; it declares only a form and a label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
    public partial class ShowComet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
