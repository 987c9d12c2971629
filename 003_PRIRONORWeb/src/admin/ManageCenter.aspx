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
    <div id="left"><%= channelMenu %></div>
    <div id="right"><iframe name="rightframe" src="welcome.aspx" width="100%" height="600" frameborder="0"></iframe></div>
    <div id="bottom"><asp:Label ID="copyname" runat="server"></asp:Label></div>
    </form>
</body>
</html>
