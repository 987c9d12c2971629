<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManageCenter.aspx.cs" Inherits="PRIRONOR.Web.admin.ManageCenter" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>后台管理系统</title>
    <style type="text/css">
        .submenu { display: none; }
        #left { float: left; width: 200px; }
        #right { margin-left: 210px; }
    </style>
    <script type="text/javascript">
        function SwitchMenu(id) {
            var menu = document.getElementById(id);
            menu.style.display = menu.style.display == "block" ? "none" : "block";
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <div id="top">
        <asp:Label ID="title" runat="server"></asp:Label>
        &nbsp;|&nbsp;<asp:LinkButton ID="goOutBtn" runat="server" OnClick="goOutBtn_Click">退出</asp:LinkButton>
    </div>
    <div id="left"><%= channelMenu %>
        <div class="menutitle" onclick="SwitchMenu('subsys')">系统管理</div>
        <ul class="submenu" id="subsys">
            <li><a href="AdminUser/Admin_Add.aspx" target="rightframe">管理员</a> | <a href="AdminUser/webconfiglist.aspx" target="rightframe">管理员列表</a></li>
            <li><a href="AdminUser/UpdatePwd.aspx" target="rightframe">修改密码</a> | <a href="Loginlog/LoginLog.aspx" target="rightframe">登录日志</a></li>
            <li><a href="Config/Config.aspx" target="rightframe">网站配置</a> | <a href="Config/condfiglist.aspx" target="rightframe">配置列表</a></li>
            <li><a href="CacheAction/CacheAction.aspx" target="rightframe">缓存管理</a> | <a href="Database/BackUpDB.aspx" target="rightframe">数据库备份</a></li>
            <li><a href="Score/UserScore.aspx" target="rightframe">积分规则</a> | <a href="User/User_RegRead.aspx" target="rightframe">注册协议</a></li>
        </ul>
        <div class="menutitle" onclick="SwitchMenu('subpay')">支付与配送</div>
        <ul class="submenu" id="subpay">
            <li><a href="PayType/PayType.aspx" target="rightframe">在线支付方式</a> | <a href="PayType/payAD.aspx" target="rightframe">线下支付说明</a></li>
            <li><a href="PayType/Delivery.aspx" target="rightframe">添加配送方式</a> | <a href="PayType/Delivery_Manage.aspx" target="rightframe">配送方式管理</a></li>
            <li><a href="Phybution/phyadd.aspx" target="rightframe">添加物流公司</a> | <a href="Phybution/phylist.aspx" target="rightframe">物流公司管理</a></li>
        </ul>
        <div class="menutitle" onclick="SwitchMenu('subcontent')">频道与内容</div>
        <ul class="submenu" id="subcontent">
            <li><a href="InforChannel/ChannelAnd.aspx" target="rightframe">添加频道</a> | <a href="InforChannel/ChannelManage.aspx" target="rightframe">频道管理</a></li>
            <li><a href="about/aboutclass.aspx" target="rightframe">添加关于我们类别</a> | <a href="about/aboutclasslist.aspx?channelID=6" target="rightframe">类别列表</a></li>
            <li><a href="about/addabout.aspx" target="rightframe">添加关于我们</a> | <a href="about/abouts.aspx" target="rightframe">关于我们管理</a></li>
            <li><a href="Notice/Notice_Add.aspx" target="rightframe">添加公告</a> | <a href="Notice/Notice_Manage.aspx" target="rightframe">公告管理</a></li>
            <li><a href="Msg/Msg_Manage.aspx?flag=0" target="rightframe">未回复留言</a> | <a href="Msg/Msg_Manage.aspx?flag=1" target="rightframe">已回复留言</a></li>
            <li><a href="FriendLink/Link_Add.aspx" target="rightframe">添加友情链接</a></li>
            <li><a href="Ad/Ad_Add.aspx" target="rightframe">添加广告</a> | <a href="Ad/ad_Manage.aspx" target="rightframe">广告管理</a> | <a href="Ad/Ad_Pic.aspx" target="rightframe">广告图片</a></li>
            <li><a href="Ad/addads_scroll.aspx" target="rightframe">添加滚动广告</a></li>
        </ul>
        <div class="menutitle" onclick="SwitchMenu('subpro')">商品管理</div>
        <ul class="submenu" id="subpro">
            <li><a href="Pro/Pro_Add.aspx" target="rightframe">添加商品</a> | <a href="Pro/Pro_Manage.aspx" target="rightframe">商品管理</a></li>
            <li><a href="Pro/Pro_Manageso.aspx" target="rightframe">积分商品</a> | <a href="Pro/ProType_Modify.aspx?tid=1" target="rightframe">商品类型</a></li>
            <li><a href="Class/Channel_Class_Add.aspx?channelID=5" target="rightframe">添加商品分类</a> | <a href="Class/Channel_Class_Manage.aspx?channelID=5" target="rightframe">商品分类管理</a></li>
            <li><a href="Pro/addspec.aspx" target="rightframe">添加规格</a> | <a href="Pro/speclist.aspx" target="rightframe">规格管理</a></li>
            <li><a href="Brand/Trade_Class_Add.aspx" target="rightframe">添加行业分类</a> | <a href="Brand/Trade_Info.aspx" target="rightframe">行业分类管理</a></li>
            <li><a href="Brand/Trade_Class_Sec.aspx" target="rightframe">添加打印机品牌</a> | <a href="Brand/Trade_Info_Sec.aspx" target="rightframe">打印机品牌管理</a></li>
            <li><a href="Score/prokeyseach.aspx" target="rightframe">添加热门搜索</a> | <a href="Score/prokeylist.aspx" target="rightframe">热门搜索管理</a></li>
        </ul>
        <div class="menutitle" onclick="SwitchMenu('subtpl')">模板与页面</div>
        <ul class="submenu" id="subtpl">
            <li><a href="Templates/Mo_Add.aspx" target="rightframe">添加模板方案</a> | <a href="Templates/Mo_Manage.aspx" target="rightframe">模板方案管理</a></li>
            <li><a href="Templates/Mo_TemplateContent_Add.aspx" target="rightframe">添加模板</a> | <a href="Templates/Mo_TemplateContent_Manage.aspx?TP_ID=<%= defaultTemplateID %>" target="rightframe">模板管理</a></li>
            <li><a href="Templates/Mo_Style_Add.aspx" target="rightframe">添加CSS样式</a> | <a href="Templates/Mo_Style_Manage.aspx" target="rightframe">CSS样式管理</a></li>
            <li><a href="Templates/CusLabelKind_Add.aspx" target="rightframe">标签类型</a> | <a href="Templates/Mo_CustomLabel_Add.aspx" target="rightframe">添加标签</a> | <a href="Templates/Mo_CusLabelManage.aspx" target="rightframe">标签管理</a></li>
            <li><a href="Templates/Mo_Dynamic.aspx" target="rightframe">添加动态页</a> | <a href="Templates/Mo_Dynamic_Manage.aspx" target="rightframe">动态页管理</a></li>
            <li><a href="Templates/mainpage.aspx" target="rightframe">生成静态页</a></li>
        </ul>
        <div class="menutitle" onclick="SwitchMenu('subord')">订单会员与统计</div>
        <ul class="submenu" id="subord">
            <li><a href="Order/Order_Manage.aspx" target="rightframe">订单管理</a> | <a href="Order/ordercart.aspx" target="rightframe">订单统计图</a></li>
            <li><a href="User/User_Manage.aspx" target="rightframe">会员管理</a></li>
            <li><a href="User/userlever_edit.aspx" target="rightframe">添加会员等级</a> | <a href="User/Userleverlist.aspx" target="rightframe">会员等级管理</a></li>
            <li><a href="Counter/Counters.aspx" target="rightframe">访问记录</a> | <a href="Counter/CouterIPOrTimes.aspx" target="rightframe">访问统计</a></li>
            <li><a href="Counter/statiall.aspx" target="rightframe">销售概况</a> | <a href="Counter/statiproclass.aspx" target="rightframe">分类排行</a> | <a href="Counter/statiproband.aspx" target="rightframe">品牌排行</a></li>
            <li><a href="Counter/statiUserorder.aspx" target="rightframe">会员排行</a> | <a href="Counter/Counterspro.aspx" target="rightframe">等级统计</a></li>
        </ul>
    </div>
    <div id="right"><iframe name="rightframe" src="welcome.aspx" width="100%" height="600" frameborder="0"></iframe></div>
    <div id="bottom"><asp:Label ID="copyname" runat="server"></asp:Label></div>
    </form>
</body>
</html>
