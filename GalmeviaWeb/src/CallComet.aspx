<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CallComet.aspx.cs" Inherits="Galmevia.Web.CallComet" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Send a banner</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="_sendCometMsgTextBox" runat="server" />
        <asp:Button ID="_sendMsgButton" runat="server" Text="Send" OnClick="_sendMsgButton_Click" />
    </form>
</body>
</html>
