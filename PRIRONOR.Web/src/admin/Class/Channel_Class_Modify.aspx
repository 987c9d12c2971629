<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Channel_Class_Modify.aspx.cs" Inherits="PRIRONOR.Web.admin.Class.Channel_Class_Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改类别</title>
</head>
<body>
    <form id="form1" runat="server">
    <div><%= channelBar %></div>
    <table cellpadding="4">
        <tr><td>所属频道：</td><td><asp:TextBox ID="Class_Channel" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>上级类别：</td><td><asp:TextBox ID="Class_Kind" runat="server" ReadOnly="true"></asp:TextBox>
            <asp:TextBox ID="Parent_ID" runat="server" ReadOnly="true" Visible="false"></asp:TextBox></td></tr>
        <tr><td>类别编号：</td><td><asp:TextBox ID="Class_Id" runat="server" ReadOnly="true"></asp:TextBox> <asp:Label ID="Class_Depth" runat="server"></asp:Label></td></tr>
        <tr><td>类别名称：</td><td><asp:TextBox ID="Class_Name" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>类别描述：</td><td><asp:TextBox ID="Class_Des" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修改" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
