/*
 * Page code-behind with an empty load handler and no server logic beyond its form.
 */
using Galmevia.Web.CometService;

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
    public partial class CallDuplexService : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
