<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowCometJQuery.aspx.cs" Inherits="Galmevia.Web.ShowCometJQuery" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Banner</title>
    <script type="text/javascript" src="node_modules/jquery/dist/jquery.min.js"></script>
    <script type="text/javascript">
        // Waits on the comet server through the proxy, shows the message, then waits again.
        function getResponse() {
            $.ajax({ type: "POST", url: "CometProxy.aspx", data: "", contentType: "text/plain", dataType: "text" })
                .done(function (message) {
                    $("#<%= _receiveCometMsg.ClientID %>").text(message);
                    getResponse();
                })
                .fail(function () { setTimeout(getResponse, 1000); });
        }
        $(getResponse);
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="_receiveCometMsg" runat="server" />
    </form>
</body>
</html>
