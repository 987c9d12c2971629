<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="news.aspx.cs" Inherits="PRIRONOR.Web.Channel.news.news" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>新闻中心</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <form action="news.aspx" method="get">
        <input type="text" name="keywords" /> <input type="submit" value="搜索新闻" /> <a href="SNews.aspx">高级搜索</a>
    </form>
    <p>新闻 <asp:Label ID="getkey" runat="server"></asp:Label>，共 <asp:Label ID="num" runat="server"></asp:Label> 条</p>
    <ul>
        <asp:Repeater ID="newslist" runat="server">
            <ItemTemplate><li><a href="Info.aspx?artid=<%# Eval("articleID") %>"><%# Eval("title") %></a> <%# Eval("createTime", "{0:yyyy-MM-dd}") %> <%# GetDes(Eval("articleInstr").ToString(), 50) %></li></ItemTemplate>
        </asp:Repeater>
    </ul>
    <div><%= ShowPageText %></div>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
