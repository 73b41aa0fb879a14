<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="JqueryJsonCometClientControl.ascx.cs" Inherits="Galmevia.Web.JqueryJsonCometClientControl" %>
<asp:Label ID="_receivedMsgLabel" runat="server" />
<script type="text/javascript" src="node_modules/jquery/dist/jquery.min.js"></script>
<script type="text/javascript">
    // Asks for JSON with jQuery, shows the message it holds, then waits again.
    function getResponse() {
        $.ajax({ type: "POST", url: "CometProxy.aspx", data: "", contentType: "application/json", dataType: "json" })
            .done(function (reply) {
                $("#<%= _receivedMsgLabel.ClientID %>").text(reply.Message);
                getResponse();
            })
            .fail(function () { setTimeout(getResponse, 1000); });
    }
</script>
