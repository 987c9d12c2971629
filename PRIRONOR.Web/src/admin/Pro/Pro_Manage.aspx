<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_Manage.2.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.Pro_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品管理</title>
    <script type="text/javascript">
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
    <p>名称：<asp:TextBox ID="keyword" runat="server"></asp:TextBox> 品牌：<asp:TextBox ID="brandtext" runat="server"></asp:TextBox>
        类别：<asp:DropDownList ID="kindid" runat="server"></asp:DropDownList>
        库存：<asp:DropDownList ID="dbStock" runat="server"><asp:ListItem Value="">不限</asp:ListItem><asp:ListItem Value="1">有货</asp:ListItem><asp:ListItem Value="0">缺货</asp:ListItem></asp:DropDownList>
        <asp:Button ID="searchBtn" runat="server" Text="搜索" OnClick="searchBtn_Click" /></p>
    <table cellpadding="4" border="1">
        <tr><th>选择</th><th>ID</th><th>名称</th><th>编号</th><th>品牌</th><th>类别</th><th>会员价</th><th>市场价</th><th>显示</th><th>热卖</th><th>推荐</th><th>上架</th><th>操作</th></tr>
        <asp:Repeater ID="prolist" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("pro_id") %>" /></td><td><%# Eval("pro_id") %></td><td><%# Eval("pro_type") %></td><td><%# Eval("pro_type1") %></td>
            <td><%# Eval("pro_brandName") %></td><td><%# GetClassName(Eval("pro_kind").ToString()) %></td><td><%# Eval("pro_vipprice") %></td><td><%# Eval("pro_price") %></td>
            <td><%# Eval("flag").ToString() == "1" ? "<a href='Pro_Manage.aspx?id=" + Eval("pro_id") + "&action=0'>是</a>" : "<a href='Pro_Manage.aspx?id=" + Eval("pro_id") + "&action=1'>否</a>" %></td>
            <td><%# Eval("ishot").ToString() == "1" ? "<a href='Pro_Manage.aspx?hotid=" + Eval("pro_id") + "&action=0'>是</a>" : "<a href='Pro_Manage.aspx?hotid=" + Eval("pro_id") + "&action=1'>否</a>" %></td>
            <td><%# Eval("isRecomm").ToString() == "1" ? "<a href='Pro_Manage.aspx?isid=" + Eval("pro_id") + "&action=0'>是</a>" : "<a href='Pro_Manage.aspx?isid=" + Eval("pro_id") + "&action=1'>否</a>" %></td>
            <td><%# Eval("status").ToString() == "1" ? "<a href='Pro_Manage.aspx?statusid=" + Eval("pro_id") + "&action=0'>是</a>" : "<a href='Pro_Manage.aspx?statusid=" + Eval("pro_id") + "&action=1'>否</a>" %></td>
            <td><a href="Pro_Modi.aspx?id=<%# Eval("pro_id") %>&amp;classid=<%# Eval("pro_kind") %>">修改</a> <a href="Pro_ModiPrice.aspx?id=<%# Eval("pro_id") %>">价格</a>
                <a href="Pro_Pic.aspx?id=<%# Eval("pro_id") %>">缩略图</a> <a href="Proaddpic.aspx?proid=<%# Eval("pro_id") %>">图片</a> <a href="Pro_score.aspx?id=<%# Eval("pro_id") %>">积分</a>
                <a href="Pro_Manage.aspx?delid=<%# Eval("pro_id") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除选中" OnClick="delBtn_OnClick" OnClientClick="return pick()" />
    </form>
</body>
</html>
