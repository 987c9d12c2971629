<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Admin_Add.cs" Inherits="PRIRONOR.Web.admin.AdminUser.Admin_Add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server"></asp:Label></td></tr>
        <tr><td>登录名：</td><td><input type="text" name="adminName" maxlength="30" /></td></tr>
        <tr><td>真实姓名：</td><td><asp:TextBox ID="adminRealName" runat="server" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="adminRealName" ErrorMessage="请输入真实姓名"></asp:RequiredFieldValidator></td></tr>
        <tr><td>性别：</td><td><asp:RadioButtonList ID="adminSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1" Selected="True">男</asp:ListItem><asp:ListItem Value="0">女</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="adminPassword" runat="server" TextMode="Password" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="adminPassword" ErrorMessage="请输入密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td>确认密码：</td><td><asp:TextBox ID="adminPasswordAgain" runat="server" TextMode="Password" MaxLength="30"></asp:TextBox>
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="adminPasswordAgain" ControlToCompare="adminPassword" ErrorMessage="两次输入的密码不一致"></asp:CompareValidator>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="adminPasswordAgain" ErrorMessage="请再次输入密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td>多人登录：</td><td><asp:RadioButtonList ID="adminLogin" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1" Selected="True">允许</asp:ListItem><asp:ListItem Value="0">不允许</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td></td><td><asp:Button ID="adminAdd" runat="server" Text="添加管理员" OnClick="adminAdd_Click" /></td></tr>
    </table>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="ID" OnRowDeleting="GridView1_RowDeleting">
        <Columns>
            <asp:BoundField DataField="ID" HeaderText="ID" />
            <asp:BoundField DataField="username" HeaderText="登录名" />
            <asp:BoundField DataField="realName" HeaderText="真实姓名" />
            <asp:BoundField DataField="lastLoginIP" HeaderText="最后登录IP" />
            <asp:TemplateField HeaderText="多人登录"><ItemTemplate><%# GetJJ((bool)Eval("isManyUserLogin")) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("CX_Stat").ToString() == "1" ? "<a href='Admin_Add.aspx?statusid=" + Eval("ID") + "&action=0'>已锁定</a>" : "<a href='Admin_Add.aspx?statusid=" + Eval("ID") + "&action=1'>正常</a>" %></ItemTemplate></asp:TemplateField>
            <asp:HyperLinkField HeaderText="修改" Text="修改" DataNavigateUrlFields="ID" DataNavigateUrlFormatString="Admin_Modify.aspx?adminid={0}" />
            <asp:CommandField HeaderText="删除" ShowDeleteButton="True" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
