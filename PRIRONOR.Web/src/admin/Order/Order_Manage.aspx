<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Order_Manage.2.aspx.cs" Inherits="PRIRONOR.Web.admin.Order.Order_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单管理</title>
    <script type="text/javascript">
        function checkDateTime(box) {
            if (box.value != "" && isNaN(Date.parse(box.value.replace(/-/g, "/")))) alert("请输入正确的日期！");
        }
        function pick() {
            var v = "", boxes = document.getElementsByName("ids");
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) v += boxes[i].value + ",";
            document.getElementById("valuelist").value = v;
            return v != "";
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <p>订单状态：<asp:DropDownList ID="Dropding" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Dropding_SelectedIndexChanged">
            <asp:ListItem Value="0">全部订单</asp:ListItem><asp:ListItem Value="1">未付款</asp:ListItem><asp:ListItem Value="2">已付款未发货</asp:ListItem>
            <asp:ListItem Value="3">已发货</asp:ListItem><asp:ListItem Value="4">已收货</asp:ListItem></asp:DropDownList>
        订单号：<asp:TextBox ID="txtsch" runat="server"></asp:TextBox> 下单日期：<asp:TextBox ID="createDate" runat="server"></asp:TextBox>
        <asp:Button ID="btnseach" runat="server" Text="搜索" OnClick="searchBtn_Click" /></p>
    <table cellpadding="4" border="1">
        <tr><th>选择</th><th>订单号</th><th>会员</th><th>金额</th><th>支付方式</th><th>物流公司</th><th>下单时间</th><th>付款</th><th>发货</th><th>操作</th></tr>
        <asp:Repeater ID="orderlist" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("cart_ID") %>" /></td><td><%# Eval("cart_OrderNo") %></td><td><%# ShowUserName(Eval("cart_UID").ToString()) %></td>
            <td><%# GetMoney(Eval("cart_Amount").ToString(), Eval("delivery").ToString()) %></td><td><%# GetPayWayName(Eval("payway").ToString()) %></td>
            <td><%# GetDeliveryName(Eval("delivery").ToString()) %></td><td><%# Eval("cart_AddDate") %></td>
            <td><%# Eval("cart_IsPay").ToString() == "1" ? "<a href='Order_Manage.aspx?pay=0&oid=" + Eval("cart_ID") + "&action=pay'>已付款</a>" : "<a href='Order_Manage.aspx?pay=1&oid=" + Eval("cart_ID") + "&action=pay'>未付款</a>" %></td>
            <td><%# Eval("isfa").ToString() == "0" ? "未发货 <a href='orderbuy.aspx?oid=" + Eval("cart_ID") + "&fa=" + Eval("delivery") + "'>发货</a>"
                  : (Eval("isfa").ToString() == "1" ? "已发货 <a href='Order_Manage.aspx?fa=2&oid=" + Eval("cart_ID") + "&action=fa'>设为已收货</a>" : "已收货")
                  + " <a href='Order_Manage.aspx?fa=0&oid=" + Eval("cart_ID") + "&action=fa'>设为未发货</a>" %></td>
            <td><a href="OrderDetail.aspx?cartid=<%# Eval("cart_ID") %>">详情</a> <a href="Order_Manage.aspx?cartid=<%# Eval("cart_ID") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除选中" OnClick="delBtn_OnClick" OnClientClick="return pick()" />
    </form>
</body>
</html>
