<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProType_Modify.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.ProType_Modify" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改商品类型</title>
    <script type="text/javascript">
        function showMsg(text) { return confirm(text); }
        // drops attribute row j and remembers its id for deletion
        function getParen(j, id) {
            var row = document.getElementById("tables_" + j);
            row.parentNode.removeChild(row);
            document.getElementById("hiddeles").value += id + ",";
        }
        // the checked specs and the attribute rows (id, description, type) as the page reads them
        function saveType() {
            var v = [], specs = document.getElementsByName("spec");
            for (var i = 0; i < specs.length; i++) if (specs[i].checked) v.push(specs[i].value);
            document.getElementById("valuelist").value = v.join(",");
            var names = document.getElementsByName("ckx_id"), des = document.getElementsByName("txtbutesdes"), kinds = document.getElementsByName("cboxplay");
            var ids = [], d = [], k = [];
            for (var i = 0; i < names.length; i++) {
                if (names[i].value == "") continue;
                ids.push(kinds[i].value); d.push(des[i].value); k.push(kinds[i].checked ? 1 : 0);
            }
            document.getElementById("valuscobx").value = ids.join(",");
            document.getElementById("hiddes").value = d.join("|");
            document.getElementById("Hidcbox").value = k.join(",");
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td>类型名称：</td><td><input type="text" id="required" runat="server" maxlength="50" /></td></tr>
        <tr><td>类型说明：</td><td><input type="text" id="requireds" runat="server" maxlength="50" /></td></tr>
        <tr><td>规格：</td><td>
            <asp:Repeater ID="respace" runat="server">
                <ItemTemplate><input type="checkbox" name="spec" value="<%# Eval("id") %>" <%# getcbox(Eval("id").ToString()) %> /><%# CutString(Eval("standardname").ToString(), Eval("id").ToString(), Eval("standardnote").ToString()) %><br /></ItemTemplate>
            </asp:Repeater></td></tr>
        <tr><td>属性：</td><td>属性名称 / 可选值(逗号分隔) / 前台显示<%= getbutes() %>
            <div><input name="ckx_id" type="text" maxlength="10" /> <input name="txtbutesdes" type="text" maxlength="80" /> <input name="cboxplay" type="checkbox" value="0" /> (新属性)</div></td></tr>
        <tr><td><input type="hidden" id="valuelist" runat="server" /><input type="hidden" id="hiddes" runat="server" /><input type="hidden" id="Hidcbox" runat="server" />
            <input type="hidden" id="hiddeles" runat="server" /><input type="hidden" id="valuscobx" runat="server" /></td>
            <td><asp:Button ID="btncun" runat="server" Text="保 存" OnClick="btn_Click" OnClientClick="return saveType()" /></td></tr>
    </table>
    </form>
</body>
</html>
