<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Left.ascx.cs" Inherits="PRIRONOR.Web.controls.Left" %>
<asp:Label ID="leftStr" runat="server"></asp:Label>
