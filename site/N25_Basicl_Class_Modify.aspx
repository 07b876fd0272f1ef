<%@ Page Language="C#" AutoEventWireup="true" Inherits="N25_Basicl_Class_Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改班级</title>
    <!--#include file="include/head.html" -->
</head>
<body>
    <form id="form1" runat="server">
    <p>所属年级：<asp:DropDownList ID="Gread" runat="server" /></p>
    <p>班级名称：<asp:TextBox ID="TextBox1" runat="server" /></p>
    <p>班级编号：<asp:TextBox ID="TextBox2" runat="server" /></p>
    <p>
        <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" />
    </p>
    </form>
</body>
</html>
