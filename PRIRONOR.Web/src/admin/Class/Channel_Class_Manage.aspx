<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Channel_Class_Manage.aspx.cs" Inherits="PRIRONOR.Web.admin.Class.Channel_Class_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>类别管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <div><%= channelBar %></div>
    <%= allstr %>
    </form>
    <form action="Channel_Class_Change.aspx" method="get">
        <input type="hidden" name="channelID" value="<%= channelID %>" />
        移动类别：编号 <input type="text" name="Class_ID" size="6" /> <input type="submit" value="转移" />
    </form>
    <script type="text/javascript">
        // Drop a class row on another row (or on the list's head row, id 0) to move it under that class.
        var rows = document.getElementById("classdrag").rows, dragged = null;
        for (var i = 0; i < rows.length; i++) {
            rows[i].draggable = rows[i].id != "0";
            rows[i].ondragstart = function () { dragged = this; };
            rows[i].ondragover = function (e) { e.preventDefault(); };
            rows[i].ondrop = function (e) {
                e.preventDefault();
                if (dragged == null || dragged == this) return;
                var request = new XMLHttpRequest();
                request.open("GET", "../dragClassUpdate.ashx?Class_ID=" + dragged.id + "&Parent_ID=" + this.id + "&Channel_ID=" + dragged.getAttribute("channelId"), false);
                request.send();
                if (request.responseText != "1") alert("移动类别失败！");
                location.reload();
            };
        }
    </script>
</body>
</html>
