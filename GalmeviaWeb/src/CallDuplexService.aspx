<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CallDuplexService.aspx.cs" Inherits="Galmevia.Web.CallDuplexService" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Duplex service</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
