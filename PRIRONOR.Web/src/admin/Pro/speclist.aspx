<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="speclist.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.speclist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>规格管理</title>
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
    <table cellpadding="4" border="1">
        <tr><th>选择</th><th>ID</th><th>规格名称(备注)</th><th>规格值</th><th>操作</th></tr>
        <asp:Repeater ID="respce" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("id") %>" /></td><td><%# Eval("id") %></td>
            <td><%# CutString(Eval("standardname").ToString(), Eval("id").ToString(), Eval("standardnote").ToString()) %></td><td><%# Eval("standardtyoe") %></td>
            <td><a href="speclist.aspx?spaceid=<%# Eval("id") %>&amp;actionDel=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除选中" OnClick="delBtn_OnClick" OnClientClick="return pick()" />
    </form>
</body>
</html>
