<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_Class__Modify.aspx.cs" Inherits="PRIRONOR.Web.admin.Class.Pro_Class__Modify" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改商品类别</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><%= channelBar %></p>
    <table cellpadding="4">
        <tr><td>所属频道：</td><td><asp:TextBox ID="Class_Channel" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>上级类别：</td><td><asp:TextBox ID="Class_Kind" runat="server" ReadOnly="true"></asp:TextBox>
            <asp:TextBox ID="Parent_ID" runat="server" ReadOnly="true" style="display:none"></asp:TextBox><asp:TextBox ID="Class_Id" runat="server" ReadOnly="true" style="display:none"></asp:TextBox></td></tr>
        <tr><td>类别名称：</td><td><asp:TextBox ID="Class_Name" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Class_Name" ErrorMessage="请输入类别名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>商品类型：</td><td><asp:DropDownList ID="Dbtype" runat="server"></asp:DropDownList></td></tr>
        <tr><td>类别级别：</td><td><asp:Label ID="Class_Depth" runat="server"></asp:Label></td></tr>
        <tr><td>类别说明：</td><td><asp:TextBox ID="Class_Des" runat="server" TextMode="MultiLine" Rows="4" Columns="40"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修 改" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
