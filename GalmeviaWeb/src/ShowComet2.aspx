<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowComet2.aspx.cs" Inherits="Galmevia.Web.ShowComet2" %>
<%@ Register Src="~/JavascriptCometClientControl.ascx" TagPrefix="comet" TagName="JavascriptCometClientControl" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Banner</title>
</head>
<body>
    <form id="form1" runat="server">
        <comet:JavascriptCometClientControl ID="_jsCometClient" runat="server" />
    </form>
</body>
</html>
