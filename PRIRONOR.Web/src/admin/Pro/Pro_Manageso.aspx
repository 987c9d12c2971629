<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_Manageso.cs" Inherits="PRIRONOR.Web.admin.Pro.Pro_Manageso" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分商品管理</title>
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
        <asp:Button ID="searchBtn" runat="server" Text="搜索" OnClick="searchBtn_Click" /></p>
    <table cellpadding="4" border="1">
        <tr><th>选择</th><th>ID</th><th>名称</th><th>品牌</th><th>类别</th><th>兑换积分</th><th>显示</th><th>热卖</th><th>推荐</th><th>操作</th></tr>
        <asp:Repeater ID="prolist" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("pro_id") %>" /></td><td><%# Eval("pro_id") %></td><td><%# Eval("pro_type") %></td>
            <td><%# Eval("pro_brandName") %></td><td><%# GetClassName(Eval("pro_kind").ToString()) %></td><td><%# Eval("score") %></td>
            <td><%# Eval("flag").ToString() == "1" ? "<a href='Pro_Manageso.aspx?id=" + Eval("pro_id") + "&action=0'>是</a>" : "<a href='Pro_Manageso.aspx?id=" + Eval("pro_id") + "&action=1'>否</a>" %></td>
            <td><%# Eval("ishot").ToString() == "1" ? "<a href='Pro_Manageso.aspx?hotid=" + Eval("pro_id") + "&action=0'>是</a>" : "<a href='Pro_Manageso.aspx?hotid=" + Eval("pro_id") + "&action=1'>否</a>" %></td>
            <td><%# Eval("isRecomm").ToString() == "1" ? "<a href='Pro_Manageso.aspx?isid=" + Eval("pro_id") + "&action=0'>是</a>" : "<a href='Pro_Manageso.aspx?isid=" + Eval("pro_id") + "&action=1'>否</a>" %></td>
            <td><a href="Pro_score.aspx?id=<%# Eval("pro_id") %>">积分</a> <a href="Pro_Manageso.aspx?delid=<%# Eval("pro_id") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除选中" OnClick="delBtn_OnClick" OnClientClick="return pick()" />
    </form>
</body>
</html>
