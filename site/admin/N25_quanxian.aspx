<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_N25_quanxian" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>权限设置</title>
    <!--#include file="../include/head.html" -->
</head>
<body>
    <form id="form1" runat="server">
    <div class="toolbar">
        教师：<asp:DropDownList ID="Tea" runat="server" onchange="get_quanxian()" />
        <asp:Button ID="Button1" runat="server" Text="保存权限" OnClick="Button1_Click" />
    </div>
    <div id="tree"></div>
    <asp:Label ID="l2" runat="server" />
    </form>
</body>
</html>
