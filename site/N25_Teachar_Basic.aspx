<%@ Page Language="C#" AutoEventWireup="true" Inherits="_N25_Teachar_Basic" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>教师管理</title>
    <!--#include file="include/head.html" -->
    <script>
        $(function () { $('#div_win').dialog({ autoOpen: false, modal: true, width: 400, appendTo: 'form' }); });
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div class="toolbar">
                部门：<asp:DropDownList ID="dep" runat="server" />
                姓名：<asp:TextBox ID="name" runat="server" />
                <asp:Button ID="Button3" runat="server" Text="查询" OnClick="Button3_Click" />
                <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
                <asp:Button ID="btnModify" runat="server" Text="修改" OnClick="btnModify_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="LinkButton6_Click" OnClientClick="return confirm('确定删除选中的记录吗？');" />
            </div>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" AllowSorting="true"
                OnSorting="GridView1_Sorting" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="选">
                        <ItemTemplate>
                            <asp:CheckBox ID="checkbox1" runat="server" />
                            <asp:HiddenField ID="TeaId" runat="server" Value='<%# Eval("TeaId") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="TeaItemNO" HeaderText="用户名" SortExpression="TeaItemNO" />
                    <asp:BoundField DataField="TeaName" HeaderText="姓名" SortExpression="TeaName" />
                    <asp:BoundField DataField="DepName" HeaderText="部门" SortExpression="DepName" />
                    <asp:BoundField DataField="TeaEmail" HeaderText="电子邮件" SortExpression="TeaEmail" />
                    <asp:TemplateField HeaderText="权限" SortExpression="Tea_type">
                        <ItemTemplate><%# Eval("Tea_type").ToString() == "1" ? "全部权限" : "按权限设置" %></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Panel ID="Panel1" runat="server" CssClass="pager">
                共 <asp:Label ID="recordcount" runat="server" Text="0" /> 条记录，
                第 <asp:Label ID="page_indexpage" runat="server" Text="1" /> / <asp:Label ID="page_count" runat="server" Text="1" /> 页
                <asp:Label ID="lb_pageid" runat="server" Visible="false" />
                <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <div id="div_win" title="教师信息">
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:HiddenField ID="IsEdit" runat="server" />
                <asp:HiddenField ID="modify" runat="server" />
                <p>部　　门：<asp:DropDownList ID="Tea_Dep" runat="server" /></p>
                <p>用 户 名：<asp:TextBox ID="TeaItemNO" runat="server" /></p>
                <p>密　　码：<asp:TextBox ID="Teapwd" runat="server" /></p>
                <p>真实姓名：<asp:TextBox ID="TeaName" runat="server" /></p>
                <p>电子邮件：<asp:TextBox ID="TeaEmail" runat="server" /></p>
                <p>是否管理员：<asp:DropDownList ID="Tea_type" runat="server">
                    <asp:ListItem Text="请选择..." Value="" />
                    <asp:ListItem Text="是（全部权限）" Value="1" />
                    <asp:ListItem Text="否（按权限设置）" Value="0" />
                </asp:DropDownList></p>
                <p>
                    <asp:LinkButton ID="LinkButton1" runat="server" Text="保存" OnClick="LinkButton1_Click" />
                    <asp:LinkButton ID="LinkButton2" runat="server" Text="关闭" OnClick="LinkButton2_Click" />
                </p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    </form>
</body>
</html>
