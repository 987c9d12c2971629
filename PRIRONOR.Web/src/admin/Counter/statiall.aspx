<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="statiall.aspx.cs" Inherits="PRIRONOR.Web.admin.Counter.statiall" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售概况</title>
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
        <tr><td>订单数</td><td id="numberall"><%= numberall %></td><td>订单总额</td><td id="priceall"><%= priceall %></td></tr>
        <tr><td>完成订单数</td><td id="number"><%= number %></td><td>完成订单金额</td><td id="price"><%= price %></td></tr>
        <tr><td>会员总数</td><td id="userall"><%= userall %></td><td>下过订单的会员</td><td id="userall1"><%= userall1 %></td></tr>
        <tr><td>订单成功率</td><td id="doub"><%= doub %></td><td>会员订单率</td><td id="doubs"><%= doubs %></td></tr>
        <tr><td>会员购买率</td><td id="doubs1"><%= doubs1 %></td><td>会员平均购物额</td><td id="doubs2"><%= doubs2 %></td></tr>
    </table>
    </form>
</body>
</html>
