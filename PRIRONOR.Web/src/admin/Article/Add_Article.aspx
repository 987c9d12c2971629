<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add_Article.aspx.cs" Inherits="PRIRONOR.Web.admin.Article.Add_Article" ValidateRequest="false" EnableEventValidation="false" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加<%= caseName %></title>
    <script type="text/javascript">
        // The class list of the chosen channel comes from Class_Active_Option.ashx as "name|id" pairs.
        function load(channelId) {
            var request = new XMLHttpRequest(), list = document.getElementById("classId_droplist");
            request.open("GET", "../Class_Active_Option.ashx?channelId=" + channelId, false);
            request.send();
            list.options.length = 0;
            var items = request.responseText.split(",");
            for (var i = 0; i < items.length; i++) {
                var pair = items[i].split("|");
                list.options.add(new Option(pair[0], pair[1], false, pair[1] == "<%= classId_temp %>"));
            }
            onChangeVal();
        }
        function onChangeVal() {
            document.getElementById("classId_droplistVal").value = document.getElementById("classId_droplist").value;
        }
        function isNumber(value) {
            if (isNaN(value)) alert("点击数只能是数字！");
        }
        function checkDateTime(box) {
            if (isNaN(Date.parse(box.value.replace(/-/g, "/")))) alert("请输入正确的日期！");
        }
        function checkVal() {
            if (document.getElementById("artDes_text").value == "" || document.getElementById("artKeyword_text").value == "") {
                alert("请输入摘要和关键词！");
                return false;
            }
            return true;
        }
        window.onload = function () { load(document.getElementById("channelId_droplist").value); };
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td>所属频道：</td><td><asp:DropDownList ID="channelId_droplist" runat="server"></asp:DropDownList>
            类别：<asp:DropDownList ID="classId_droplist" runat="server"></asp:DropDownList>
            <input type="hidden" id="classId_droplistVal" runat="server" /></td></tr>
        <tr><td>标题：</td><td><asp:TextBox ID="title_text" runat="server" MaxLength="100" Columns="60"></asp:TextBox></td></tr>
        <tr><td>副标题：</td><td><asp:TextBox ID="subtitle_text" runat="server" MaxLength="100" Columns="60"></asp:TextBox></td></tr>
        <tr><td>作者：</td><td><asp:TextBox ID="author_text" runat="server" MaxLength="50"></asp:TextBox>
            录入：<asp:TextBox ID="inputerl_text" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>来源：</td><td><asp:TextBox ID="artFrom_text" runat="server" MaxLength="50"></asp:TextBox>
            来源网址：<asp:TextBox ID="artUrl_text" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>摘要：</td><td><asp:TextBox ID="artDes_text" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td>关键词：</td><td><asp:TextBox ID="artKeyword_text" runat="server" MaxLength="200"></asp:TextBox>
            点击数：<asp:TextBox ID="hits_text" runat="server" Columns="6"></asp:TextBox></td></tr>
        <tr><td>创建时间：</td><td><asp:TextBox ID="createDate_text" runat="server"></asp:TextBox>
            更新时间：<asp:TextBox ID="modiDate_text" runat="server"></asp:TextBox></td></tr>
        <tr><td>缩略图：</td><td><asp:CheckBox ID="isPic_text" runat="server" Text="包含缩略图片" />
            <asp:TextBox ID="picPath" runat="server" MaxLength="100"></asp:TextBox> <asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
        <tr><td>属性：</td><td><asp:CheckBox ID="isTop_cbox" runat="server" Text="置顶" /> <asp:CheckBox ID="isTj_cbox" runat="server" Text="推荐" />
            <asp:CheckBox ID="stateNow_lable" runat="server" Text="已审核" Checked="true" /></td></tr>
        <tr><td><asp:Label ID="cus1msg" runat="server"></asp:Label>：</td><td><asp:TextBox ID="cus1" runat="server" MaxLength="50"></asp:TextBox>
            <a href="UpdateCusColName.aspx?channelID=<%= channelId_temp %>&amp;colname=CusCol1">改名</a></td></tr>
        <tr><td><asp:Label ID="cus2msg" runat="server"></asp:Label>：</td><td><asp:TextBox ID="cus2" runat="server" MaxLength="50"></asp:TextBox>
            <a href="UpdateCusColName.aspx?channelID=<%= channelId_temp %>&amp;colname=CusCol2">改名</a></td></tr>
        <tr><td><asp:Label ID="cus3msg" runat="server"></asp:Label>：</td><td><asp:TextBox ID="cus3" runat="server" MaxLength="50"></asp:TextBox>
            <a href="UpdateCusColName.aspx?channelID=<%= channelId_temp %>&amp;colname=CusCol3">改名</a></td></tr>
        <tr><td></td><td><asp:Button ID="addArtBtn" runat="server" Text="添加" OnClick="addArtBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
