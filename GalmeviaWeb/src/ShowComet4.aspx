<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowComet4.aspx.cs" Inherits="Galmevia.Web.ShowComet4" %>
<%@ Register Src="~/JqueryJsonCometClientControl.ascx" TagPrefix="comet" TagName="JqueryJsonCometClientControl" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Banner</title>
</head>
<body>
    <form id="form1" runat="server">
        <comet:JqueryJsonCometClientControl ID="_jqueryjsonCometClient" runat="server" />
    </form>
</body>
</html>
