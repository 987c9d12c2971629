<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Notice_Manage.2.aspx.cs" Inherits="PRIRONOR.Web.admin.Notice.Notice_Manage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>公告管理</title>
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
    <p><a href="Notice_Add.aspx">添加公告</a></p>
    <table cellpadding="4" border="1">
        <tr><th></th><th>ID</th><th>标题</th><th>时间</th><th>操作</th></tr>
        <asp:Repeater ID="notice" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("MT_ID") %>" /></td><td><%# Eval("MT_ID") %></td><td><%# CutString(Eval("MT_Title").ToString()) %></td><td><%# Eval("MT_Date") %></td>
            <td><a href="Notice_Modi.aspx?noticId=<%# Eval("MT_ID") %>">修改</a> <a href="Notice_Manage.aspx?noticeId=<%# Eval("MT_ID") %>&amp;action=del" onclick="return confirm('确定要删除吗？');">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= texts %><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除所选" OnClick="delBtn_OnClick" OnClientClick="return checkedIds();" />
    </form>
</body>
</html>
