<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="addads_scroll.aspx.cs" Inherits="PRIRONOR.Web.admin.Ad.addads_scroll" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>滚动广告</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Label ID="msg" runat="server"></asp:Label></p>
    <table cellpadding="4">
        <tr><td>名称：</td><td><asp:TextBox ID="scrollname" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="validatecname" runat="server" ControlToValidate="scrollname" ErrorMessage="请输入名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>排序：</td><td><asp:DropDownList ID="orderno" runat="server">
            <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
            <asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td></td><td><asp:Button ID="actionbtn" runat="server" Text="添  加" OnClick="actionbtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
