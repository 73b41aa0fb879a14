/*
 * Each load queues a startup call to the client function getResponse; the type plus GetResponseKey
 * key keeps it to one copy per page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
    public partial class JqueryJsonCometClientControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Script tags are written by hand since this RegisterStartupScript overload emits the
            // string unchanged.
            string script = @"<script type=text/javascript>getResponse();</script>";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(),
                "GetResponseKey", script);
        }
    }
}
