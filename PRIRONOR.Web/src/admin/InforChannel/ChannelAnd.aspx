<%@ Page Language="C#" MasterPageFile="~/admin/images/Admin.Master" AutoEventWireup="true" CodeBehind="ChannelAnd.aspx.cs" Inherits="PRIRONOR.Web.admin.InforChannel.ChannelAnd" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table cellpadding="4">
        <tr><td>频道名称：</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>文件夹：</td><td><asp:TextBox ID="txtFolder" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>类型：</td><td><asp:RadioButtonList ID="rblType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">列表频道</asp:ListItem><asp:ListItem Value="1">单页频道</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>备注：</td><td><asp:TextBox ID="bz" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="submit" runat="server" Text="保存" OnClick="submit_Click" /></td></tr>
    </table>
</asp:Content>
