<%@ Page Language="C#" AutoEventWireup="true" Inherits="_N25_Basicl_Class" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>班级设置</title>
    <!--#include file="include/head.html" -->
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
            <asp:HiddenField ID="IsEdit" runat="server" />
            <asp:HiddenField ID="modify" runat="server" />
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid">
                <Columns>
                    <asp:TemplateField HeaderText="选">
                        <ItemTemplate>
                            <asp:CheckBox ID="checkbox1" runat="server" />
                            <asp:HiddenField ID="ClaId" runat="server" Value='<%# Eval("ClaId") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="kk" HeaderText="年级班级" />
                    <asp:BoundField DataField="ClaCode" HeaderText="班级编号" />
                    <asp:BoundField DataField="ClaDate" HeaderText="添加时间" DataFormatString="{0:yyyy-MM-dd}" />
                </Columns>
            </asp:GridView>
            <asp:Panel ID="Panel1" runat="server" CssClass="pager">
                共 <asp:Label ID="recordcount" runat="server" Text="0" /> 条记录，
                <%-- bind() of this page never works out page_count (it stays "1"), so it is not shown;
                     the pager shows every page. --%>
                第 <asp:Label ID="page_indexpage" runat="server" Text="1" /> 页
                <asp:Label ID="page_count" runat="server" Text="1" Visible="false" />
                <webdiyer:AspNetPager ID="PagerButtom" runat="server" OnPageChanged="Pager_PageChanged" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    </form>
</body>
</html>
