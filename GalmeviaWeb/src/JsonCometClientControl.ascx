<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="JsonCometClientControl.ascx.cs" Inherits="Galmevia.Web.JsonCometClientControl" %>
<asp:Label ID="_receivedMsgLabel" runat="server" />
<script type="text/javascript">
    // Asks for JSON, shows the message it holds, then waits again.
    function getResponse() {
        var request = new XMLHttpRequest();
        request.open("POST", "CometProxy.aspx", true);
        request.setRequestHeader("Content-Type", "application/json");
        request.onreadystatechange = function () {
            if (request.readyState != 4) return;
            if (request.status == 200) {
                document.getElementById("<%= _receivedMsgLabel.ClientID %>").textContent = JSON.parse(request.responseText).Message;
                getResponse();
            } else {
                setTimeout(getResponse, 1000);
            }
        };
        request.send("");
    }
</script>
