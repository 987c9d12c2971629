<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ad_Manage.aspx.cs" Inherits="PRIRONOR.Web.admin.Ad.ad_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>广告管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><a href="Ad_Add.aspx">添加广告</a></p>
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>名称</th><th>图片</th><th>尺寸</th><th>链接</th><th>启用</th><th>操作</th></tr>
        <asp:Repeater ID="adlist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("ad_ID") %></td><td><%# Eval("ad_Name") %></td><td><%# Eval("ad_PicPath") %></td><td><%# Eval("ad_Width") %>×<%# Eval("ad_Height") %></td>
            <td><%# Eval("ad_Url") %></td><td><%# Eval("ad_IsUse").ToString() == "1" ? "是" : "否" %></td>
            <td><a href="ad_Manage.aspx?delid=<%# Eval("ad_ID") %>&amp;action=del" onclick="return confirm('确定要删除吗？');">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
