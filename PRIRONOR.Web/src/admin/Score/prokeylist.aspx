<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="prokeylist.aspx.cs" Inherits="PRIRONOR.Web.admin.Score.prokeylist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>热门搜索管理</title>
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
    <p>关键词：<asp:TextBox ID="keyword" runat="server"></asp:TextBox>
        <asp:Button ID="searchBtn" runat="server" Text="搜索" OnClick="searchBtn_Click" /></p>
    <table cellpadding="4" border="1">
        <tr><th>选择</th><th>ID</th><th>关键词</th><th>排序</th><th>操作</th></tr>
        <asp:Repeater ID="prolist" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("id") %>" /></td><td><%# Eval("id") %></td><td><%# Eval("prokey") %></td><td><%# Eval("Number") %></td>
            <td><a href="prokeyseach.aspx?id=<%# Eval("id") %>">修改</a> <a href="prokeylist.aspx?delid=<%# Eval("id") %>">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除选中" OnClick="delBtn_OnClick" OnClientClick="return pick()" />
    </form>
</body>
</html>
