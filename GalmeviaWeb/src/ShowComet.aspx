<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowComet.aspx.cs" Inherits="Galmevia.Web.ShowComet" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Banner</title>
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
        window.onload = getResponse;
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="_receivedMsgLabel" runat="server" />
    </form>
</body>
</html>
