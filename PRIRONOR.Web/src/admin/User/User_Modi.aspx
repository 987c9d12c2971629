<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="list.aspx.cs" Inherits="PRIRONOR.Web.admin.User.User_Modi" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改会员</title>
    <script type="text/javascript">
        function checkDateTime(box) {
            if (box.value != "" && isNaN(Date.parse(box.value.replace(/-/g, "/")))) alert("出生日期的格式如 1980-01-01");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>用户名：</td><td><asp:Label ID="uName" runat="server"></asp:Label></td></tr>
        <tr><td>会员等级：</td><td><asp:DropDownList ID="bdlever" runat="server"></asp:DropDownList></td></tr>
        <tr><td>积分：</td><td><asp:TextBox ID="score" runat="server" MaxLength="9"></asp:TextBox></td></tr>
        <tr><td>邮箱：</td><td><asp:TextBox ID="email" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="email" ErrorMessage="请输入邮箱" Display="Dynamic"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ErrorMessage="邮箱格式不正确" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"></asp:RegularExpressionValidator></td></tr>
        <tr><td>性别：</td><td><asp:RadioButtonList ID="sex" runat="server" RepeatDirection="Horizontal"><asp:ListItem Selected="True">男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>真实姓名：</td><td><asp:TextBox ID="rname" runat="server" MaxLength="16"></asp:TextBox></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="tel" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td>地址：</td><td><asp:TextBox ID="addr" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>QQ：</td><td><asp:TextBox ID="qq" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td>MSN：</td><td><asp:TextBox ID="msn" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>出生日期：</td><td><asp:TextBox ID="borndate" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td>传真：</td><td><asp:TextBox ID="fax" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td>邮编：</td><td><asp:TextBox ID="post" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修 改" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
