<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Channel_Class_Add.aspx.cs" Inherits="PRIRONOR.Web.admin.Class.Channel_Class_Add" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加类别</title>
</head>
<body>
    <form id="form1" runat="server">
    <div><%= channelBar %></div>
    <table cellpadding="4">
        <tr><td>所属频道：</td><td><asp:TextBox ID="ChannelID_Text" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>上级类别：</td><td><asp:DropDownList ID="ParentID_List" runat="server"></asp:DropDownList></td></tr>
        <tr><td>类别名称：</td><td><asp:TextBox ID="ClassName_Text" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ClassName_Text" ErrorMessage="请输入类别名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>类别描述：</td><td><asp:TextBox ID="ClassDes_Text" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="ClassAddBtn" runat="server" Text="添加类别" OnClick="ClassAddBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
