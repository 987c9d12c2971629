<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ads_index_scroll.aspx.cs" Inherits="PRIRONOR.Web.admin.Ad.ads_index_scroll" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>滚动广告图片</title>
    <script type="text/javascript">
        function checkedIds() {
            var ids = [], boxes = document.getElementsByName("ids");
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            document.getElementById("valuelist").value = ids.join(",");
            return ids.length > 0 && confirm("确定要删除吗？");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <p>滚动广告：<asp:Label ID="aditemname" runat="server"></asp:Label> <asp:Label ID="msg" runat="server"></asp:Label></p>
    <table cellpadding="4" border="1">
        <tr><th></th><th>ID</th><th>名称</th><th>图片</th><th>链接</th><th>操作</th></tr>
        <asp:Repeater ID="msglist" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("id") %>" /></td><td><%# Eval("id") %></td><td><%# Eval("adname") %></td><td><%# Eval("adpicpath") %></td><td><%# Eval("adurl") %></td>
            <td><asp:LinkButton ID="editoptionbtn" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="editoptionbtn_Click">修改</asp:LinkButton>
                <asp:LinkButton ID="deloptionbtn" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="deloptionbtn_Click" OnClientClick="return confirm('确定要删除吗？');">删除</asp:LinkButton></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= pagertext %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除所选" OnClick="delBtn_OnClick" OnClientClick="return checkedIds();" />
    </form>
</body>
</html>
