<%@ Page Language="C#" AutoEventWireup="true" Inherits="_N25_Basic_Term" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>学期设置</title>
    <!--#include file="include/head.html" -->
    <script>
        $(function () { $('#div_win').dialog({ autoOpen: false, modal: true, width: 360, appendTo: 'form' }); });
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div class="toolbar">
                <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
                <asp:Button ID="btnModify" runat="server" Text="修改" OnClick="btnModify_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="LinkButton6_Click" OnClientClick="return confirm('确定删除选中的记录吗？');" />
            </div>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="选">
                        <ItemTemplate>
                            <asp:CheckBox ID="checkbox1" runat="server" />
                            <asp:HiddenField ID="TerId" runat="server" Value='<%# Eval("TerId") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="kk" HeaderText="学年学期" />
                    <asp:BoundField DataField="TerDate" HeaderText="添加时间" DataFormatString="{0:yyyy-MM-dd}" />
                    <asp:TemplateField HeaderText="当前学期">
                        <ItemTemplate>
                            <asp:Button ID="Button3" runat="server" Text="设为当前学期" CommandName="ffx" CommandArgument='<%# Eval("TerId") %>' />
                            <asp:Label ID="Label1" runat="server" />
                        </ItemTemplate>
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
    <div id="div_win" title="学期设置">
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:HiddenField ID="IsEdit" runat="server" />
                <asp:HiddenField ID="modify" runat="server" />
                <p>所属学年：<asp:DropDownList ID="year_name" runat="server" /></p>
                <p>学期名称：<asp:TextBox ID="ter_name" runat="server" /></p>
                <p><asp:CheckBox ID="is_Ter" runat="server" Text="设为当前学期" /></p>
                <p>
                    <asp:LinkButton ID="LinkButton1" runat="server" Text="保存" OnClick="LinkButton1_Click" />
                    <%-- the handler does not close the dialog: the link does it here --%>
                    <asp:LinkButton ID="LinkButton2" runat="server" Text="关闭" OnClick="LinkButton2_Click" OnClientClick="$('#div_win').dialog('close');" />
                </p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    </form>
</body>
</html>
