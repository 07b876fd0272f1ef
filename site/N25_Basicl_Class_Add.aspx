<%@ Page Language="C#" AutoEventWireup="true" Inherits="N25_Basicl_Class_Add" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加班级</title>
    <!--#include file="include/head.html" -->
</head>
<body>
    <form id="form1" runat="server">
    <div class="toolbar">
        班级个数：<asp:DropDownList ID="d1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="生成" OnClick="Button1_Click" />
        <%-- the grades that each row's list copies --%>
        <asp:DropDownList ID="Gread" runat="server" Visible="false" />
    </div>
    <asp:DataList ID="DataList1" runat="server" CssClass="grid" OnItemCommand="DataList1_ItemCommand" OnItemDataBound="DataList1_ItemDataBound">
        <ItemTemplate>
            年级：<asp:DropDownList ID="nianji" runat="server" />
            班级名称：<asp:TextBox ID="TextBox1" runat="server" Text='<%# Eval("classname") %>' />
            班级编号：<asp:TextBox ID="TextBox2" runat="server" Text='<%# Eval("classxuhao") %>' />
            <asp:LinkButton ID="LinkButton1" runat="server" Text="删除" CommandName="delete" CommandArgument='<%# Eval("id") %>' />
        </ItemTemplate>
    </asp:DataList>
    <div class="toolbar">
        <asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" />
        <asp:Button ID="Button4" runat="server" Text="返回" OnClick="Button4_Click" />
    </div>
    </form>
</body>
</html>
