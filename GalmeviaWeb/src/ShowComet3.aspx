<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowComet3.aspx.cs" Inherits="Galmevia.Web.ShowComet3" %>
<%@ Register Src="~/JsonCometClientControl.ascx" TagPrefix="comet" TagName="JsonCometClientControl" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Banner</title>
</head>
<body>
    <form id="form1" runat="server">
        <comet:JsonCometClientControl ID="_jsonCometClient" runat="server" />
    </form>
</body>
</html>
