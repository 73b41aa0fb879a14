<%@ Page Language="C#" AutoEventWireup="true" Inherits="Galmevia.Web.CometProxy" %>
