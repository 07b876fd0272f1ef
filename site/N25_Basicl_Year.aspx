<%@ Page Language="C#" AutoEventWireup="true" Inherits="_N25_Basicl_Year" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>学年设置</title>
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
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid">
                <Columns>
                    <asp:TemplateField HeaderText="选">
                        <ItemTemplate>
                            <asp:CheckBox ID="checkbox1" runat="server" />
                            <asp:HiddenField ID="YeaId" runat="server" Value='<%# Eval("YeaId") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="YeaName" HeaderText="学年名称" />
                    <asp:BoundField DataField="YeaDate" HeaderText="添加时间" DataFormatString="{0:yyyy-MM-dd}" />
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
    <div id="div_win" title="学年设置">
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:HiddenField ID="IsEdit" runat="server" />
                <asp:HiddenField ID="modify" runat="server" />
                <p>学年名称：<asp:TextBox ID="Year_text" runat="server" /></p>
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
