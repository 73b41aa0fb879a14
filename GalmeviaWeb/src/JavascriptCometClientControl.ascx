<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="JavascriptCometClientControl.ascx.cs" Inherits="Galmevia.Web.JavascriptCometClientControl" %>
<asp:Label ID="_receivedMsgLabel" runat="server" />
<script type="text/javascript">
    // Waits on the comet server through the proxy, shows the message, then waits again.
    function getResponse() {
        var request = new XMLHttpRequest();
        request.open("POST", "CometProxy.aspx", true);
        request.onreadystatechange = function () {
            if (request.readyState != 4) return;
            if (request.status == 200) {
                document.getElementById("<%= _receivedMsgLabel.ClientID %>").textContent = request.responseText;
                getResponse();
            } else {
                setTimeout(getResponse, 1000);
            }
        };
        request.send("");
    }
</script>
