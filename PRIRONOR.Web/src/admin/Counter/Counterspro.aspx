<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Counterspro.cs" Inherits="PRIRONOR.Web.admin.Counter.Counterspro" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员等级统计</title>
    <script type="text/javascript">
        function checkDateTime(box) {
            if (box.value != "" && isNaN(Date.parse(box.value.replace(/-/g, "/")))) alert("请输入正确的日期！");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <p>从 <asp:TextBox ID="createDate" runat="server"></asp:TextBox> 到 <asp:TextBox ID="createDate_text" runat="server"></asp:TextBox>
        <asp:Button ID="addArtBtn" runat="server" Text="统计" OnClick="addArtBtn_Click" /></p>
    <table cellpadding="4" border="1">
        <tr><th>会员等级</th><th>会员数</th><th>订单数</th><th>订单金额</th></tr>
        <asp:Repeater ID="articles" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("gradeName") %></td><td><%# getuser(Eval("id").ToString()) %></td><td><%# getgrid(Eval("id").ToString()) %></td><td><%# getgrprice(Eval("id").ToString()) %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    </form>
</body>
</html>
