<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProInfo.aspx.cs" Inherits="PRIRONOR.Web.Product.ProInfo" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品信息</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <h1><%= protype %></h1>
    <p><img src="<%= picpath %>" alt="<%= protype %>" /> <a href="SProduct.aspx?pid=<%= Server.UrlEncode(Request["id"]) %>">商品图片</a></p>
    <%= proinfo %>
    <p>品牌：<%= brand %> 市场价：<%= price %> 元　会员价：<%= vipprice %> 元</p>
    <form method="get" action="/Shopping/Cart.aspx">
        <input type="hidden" name="productID" value="<%= Server.HtmlEncode(Request["id"]) %>" />
        <input type="hidden" name="productName" value="<%= Server.HtmlEncode(protype) %>" />
        <input type="hidden" name="productVipPrice" value="<%= vipprice %>" />
        <input type="hidden" name="brand" value="<%= Server.HtmlEncode(brand) %>" />
        数量：<input type="text" name="productSum" value="1" size="3" /> <%= buygo %>
    </form>
    <p><a href="ProInfo.aspx?id=<%= Server.UrlEncode(Request["id"]) %>&amp;pid=<%= Server.UrlEncode(Request["id"]) %>&amp;pname=<%= Server.UrlEncode(protype) %>&amp;price=<%= price %>&amp;vipprice=<%= vipprice %>">加入收藏夹</a> <%= favhref %></p>
    <% if (PRIRONOR.TemplateAction.Util.GetStringToInt32(score) > 0) { %>
    <form method="get" action="addscore.aspx">
        <input type="hidden" name="proid" value="<%= Server.HtmlEncode(Request["id"]) %>" />
        积分兑换：<%= score %> 分/件 数量：<input type="text" name="productSum" value="1" size="3" /> <input type="submit" value="积分兑换" />
    </form>
    <% } %>
    <div><%= prodes %></div>
    <div id="comments"></div>
    <form id="commentForm" method="post" action="/httphandler/Header1.ashx">
        <input type="hidden" name="proid_v" value="<%= Server.HtmlEncode(Request["id"]) %>" />
        评分：<select name="score_v"><option value="5">5</option><option value="4">4</option><option value="3">3</option><option value="2">2</option><option value="1">1</option></select>
        评论：<textarea name="content_v" rows="3" cols="40"></textarea>
        验证码：<input type="text" name="NS_Code_V" size="5" /> <img src="/admin/tools/CheckCode.aspx" alt="验证码" />
        <input type="submit" value="发表评论" />
    </form>
    <script type="text/javascript">
        function postText(url, body, show) { var x = new XMLHttpRequest(); x.open("POST", url); x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded"); x.onload = function () { show(x.responseText); }; x.send(body); }
        function showComments() { postText("/httphandler/Commentary.ashx" + location.search, "pid=<%= Server.UrlEncode(Request["id"]) %>", function (t) { document.getElementById("comments").innerHTML = t; }); }
        document.getElementById("commentForm").onsubmit = function () {
            postText(this.action, new URLSearchParams(new FormData(this)).toString(), function (t) { if (t == "1") { showComments(); } else { alert(t); } });
            return false;
        };
        showComments();
    </script>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
