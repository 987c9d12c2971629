<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SNews.aspx.cs" Inherits="PRIRONOR.Web.Channel.news.SNews" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>新闻高级搜索</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <form id="form1" runat="server">
    <uc1:Left ID="Left1" runat="server" />
    <asp:Panel ID="searchpanel" runat="server">
        分类 <asp:DropDownList ID="newsKind" runat="server"></asp:DropDownList>
        关键字 <asp:TextBox ID="keywords" runat="server"></asp:TextBox>
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="搜索" OnClick="ImageButton1_Click" />
    </asp:Panel>
    <p>新闻 <asp:Label ID="getkey" runat="server"></asp:Label>，共 <asp:Label ID="num" runat="server"></asp:Label> 条</p>
    <ul>
        <asp:Repeater ID="newslist" runat="server">
            <ItemTemplate><li><a href="Info.aspx?artid=<%# Eval("articleID") %>"><%# Eval("title") %></a> <%# Eval("createTime", "{0:yyyy-MM-dd}") %> <%# GetDes(Eval("articleInstr").ToString(), 50) %></li></ItemTemplate>
        </asp:Repeater>
    </ul>
    <div><%= ShowPageText %></div>
    </form>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
