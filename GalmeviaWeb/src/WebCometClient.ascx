<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WebCometClient.ascx.cs" Inherits="Galmevia.Web.WebCometClient" %>
