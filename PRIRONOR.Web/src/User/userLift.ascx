<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="userLift.ascx.cs" Inherits="PRIRONOR.Web.User.userLift" %>
<div class="userlift">
    <p>用户名：<%= username %><br />真实姓名：<%= name %><br />性别：<%= sex %><br />注册日期：<%= date %><br />会员等级：<%= grod %></p>
    <ul>
        <li><a href="/User/index.aspx">会员中心首页</a></li>
        <li><a href="/User/Info/UserInfo.aspx">修改资料</a></li>
        <li><a href="/User/Info/Pwd_Modi.aspx">修改密码</a></li>
        <li><a href="/User/Info/Receiving.aspx">收货地址</a></li>
        <li><a href="/User/UserCart.aspx">我的购物车</a></li>
        <li><a href="/Shopping/Order.aspx">订单查询</a></li>
        <li><a href="/User/Favourite/MyFavourite.aspx">我的收藏</a></li>
        <li><a href="/User/Score/userScore.aspx">我的积分</a></li>
        <li><a href="/User/Msg/addMsg.aspx?type=1">投诉</a> <a href="/User/Msg/addMsg.aspx?type=2">建议</a> <a href="/User/Msg/addMsg.aspx?type=3">咨询</a></li>
        <li><asp:LinkButton ID="linkbin" runat="server" OnClick="exitbtn_Click" CausesValidation="false">退出</asp:LinkButton></li>
    </ul>
</div>
