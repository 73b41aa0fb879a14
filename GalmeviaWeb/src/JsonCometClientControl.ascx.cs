/*
 * On every load, registers a startup script that invokes getResponse once the page has rendered,
 * emitted once per page for this control type.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
    public partial class JsonCometClientControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The three-argument RegisterStartupScript overload adds no script tags, so they are
            // included in the string.
            string script = @"<script type=text/javascript>getResponse();</script>";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(),
                "GetResponseKey", script);
        }
    }
}
