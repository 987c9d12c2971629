<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="allBottom.ascx.cs" Inherits="PRIRONOR.Web.controls.allBottom" %>
<asp:Label ID="bottomStr" runat="server"></asp:Label>
