<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="webconfiglist.aspx.cs" Inherits="PRIRONOR.Web.admin.AdminUser.webconfiglist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员列表</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="ID" OnRowDeleting="GridView1_RowDeleting">
        <Columns>
            <asp:BoundField DataField="ID" HeaderText="ID" />
            <asp:BoundField DataField="username" HeaderText="登录名" />
            <asp:BoundField DataField="realName" HeaderText="真实姓名" />
            <asp:BoundField DataField="lastLoginTime" HeaderText="最后登录时间" />
            <asp:TemplateField HeaderText="多人登录"><ItemTemplate><%# GetJJ((bool)Eval("isManyUserLogin")) %></ItemTemplate></asp:TemplateField>
            <asp:CommandField HeaderText="删除" ShowDeleteButton="True" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
