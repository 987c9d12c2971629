<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Counters.aspx.cs" Inherits="PRIRONOR.Web.admin.Counter.Counters" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>访问记录</title>
    <script type="text/javascript">
        function pick() {
            var v = [], boxes = document.getElementsByName("ids");
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) v.push(boxes[i].value);
            document.getElementById("valuelist").value = v.join(",");
            return v.length > 0;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>选择</th><th>IP</th><th>访问次数</th><th>最后访问</th><th>来源</th><th>操作</th></tr>
        <asp:Repeater ID="counterist" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("id") %>" /></td><td><%# Eval("ip") %></td><td><%# Eval("counts") %></td><td><%# Eval("lasttime") %></td>
            <td><%# Server.HtmlEncode(Eval("fromlink").ToString()) %></td><td><a href="Counters.aspx?delid=<%# Eval("id") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除选中" OnClick="delBtn_OnClick" OnClientClick="return pick()" />
    </form>
</body>
</html>
