<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="allHead.ascx.cs" Inherits="PRIRONOR.Web.controls.allHead" %>
<asp:Label ID="topStr" runat="server"></asp:Label>
