<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Article_Manage.2.aspx.cs" Inherits="PRIRONOR.Web.admin.Article.Article_Manage" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= caseName %>管理</title>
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
    <div><%= channelBar %></div>
    <p><asp:TextBox ID="keyword" runat="server"></asp:TextBox> <asp:Button ID="searchBtn" runat="server" Text="搜索" OnClick="searchBtn_Click" />
        <a href="Article_Manage.aspx?channelID=<%= HttpUtility.UrlEncode(channelID) %>&amp;action=SH">已审核的<%= caseName %></a></p>
    <table cellpadding="4" border="1">
        <tr><th></th><th>ID</th><th>标题</th><th>类别</th><th>作者</th><th>审核</th><th>置顶</th><th>推荐</th><th>时间</th><th>操作</th></tr>
        <asp:Repeater ID="articles" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("articleID") %>" /></td><td><%# Eval("articleID") %></td>
            <td><%# HttpUtility.HtmlEncode(Eval("title").ToString()) %> <%# CutString(Eval("title").ToString(), Eval("articleID").ToString()) %></td>
            <td><%# retChannelOrClass(Eval("classID").ToString(), Eval("channelID").ToString(), "class") %></td>
            <td><%# dealSpaceVal(Eval("author").ToString()) %></td>
            <td><%# changeIntString(Convert.ToInt32(Eval("stateNow")), "<a href='Article_Manage.aspx?channelID=" + channelID + "&articleId=" + Eval("articleID") + "&action=0&typeId=pass'>已审核</a>", "<a href='Article_Manage.aspx?channelID=" + channelID + "&articleId=" + Eval("articleID") + "&action=1&typeId=pass'>未审核</a>") %></td>
            <td><%# changeBoolString((bool)Eval("onTop"), "<a href='Article_Manage.aspx?channelID=" + channelID + "&articleId=" + Eval("articleID") + "&action=0&typeId=onTop'>已置顶</a>", "<a href='Article_Manage.aspx?channelID=" + channelID + "&articleId=" + Eval("articleID") + "&action=1&typeId=onTop'>未置顶</a>") %></td>
            <td><%# changeBoolString((bool)Eval("elite"), "<a href='Article_Manage.aspx?channelID=" + channelID + "&articleId=" + Eval("articleID") + "&action=0&typeId=TJ'>已推荐</a>", "<a href='Article_Manage.aspx?channelID=" + channelID + "&articleId=" + Eval("articleID") + "&action=1&typeId=TJ'>未推荐</a>") %></td>
            <td><%# Eval("createTime", "{0:yyyy-MM-dd}") %></td>
            <td><a href="Article_Manage.aspx?channelID=<%= channelID %>&amp;articleId=<%# Eval("articleID") %>&amp;actionDel=del" onclick="return confirm('确定要删除吗？');">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除所选" OnClick="delBtn_OnClick" OnClientClick="return checkedIds();" />
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
