<%@ Page Language="C#" MasterPageFile="~/admin/images/Admin.Master" AutoEventWireup="true" CodeBehind="ChannelTemplateAdd.aspx.cs" Inherits="PRIRONOR.Web.admin.InforChannel.CTAdd" ValidateRequest="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table cellpadding="4">
        <tr><td>频道：</td><td><asp:DropDownList ID="ddlChannelName" runat="server"></asp:DropDownList></td></tr>
        <tr><td>类型：</td><td><asp:DropDownList ID="ddlType" runat="server">
            <asp:ListItem Value="1">首页</asp:ListItem><asp:ListItem Value="2">列表页</asp:ListItem>
            <asp:ListItem Value="3">详细页</asp:ListItem><asp:ListItem Value="4">单页</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>内容：</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="20" Columns="80"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="submit" runat="server" Text="保存" OnClick="submit_Click" /> <a href="ChannelTemplates.aspx?id=<%= _channelId %>">返回</a></td></tr>
    </table>
</asp:Content>
