<%@ Page Language="C#" AutoEventWireup="true" Inherits="_N25_HuoJiang" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>获奖登记</title>
    <!--#include file="include/head.html" -->
    <script>
        $(function () { $('#div_win').dialog({ autoOpen: false, modal: true, width: 420, appendTo: 'form' }); });
    </script>
    <style>
        .search span { white-space: nowrap; margin-right: 8px; line-height: 26px; }
        .search input.date { width: 90px; }
        #DropDownList2 { min-width: 100px; }
        #div_win th { text-align: right; font-weight: normal; padding-right: 6px; white-space: nowrap; }
        #div_win select, #div_win input[type=text], #div_win textarea { width: 240px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div class="search">
                <span>部门：<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /></span>
                <span>教师：<asp:DropDownList ID="DropDownList2" runat="server" /></span>
                <span>类别：<asp:DropDownList ID="leibie" runat="server" /></span>
                <span>级别：<asp:DropDownList ID="jibie" runat="server" /></span>
                <span>等级：<asp:DropDownList ID="dengji" runat="server" /></span>
                <span>获奖名称：<asp:TextBox ID="TextBox1" runat="server" Width="120" /></span>
                <span>颁奖单位：<asp:TextBox ID="TextBox2" runat="server" Width="120" /></span>
                <span>审核：<asp:DropDownList ID="check" runat="server">
                    <asp:ListItem Text="全部" Value="" />
                    <asp:ListItem Text="未审核" Value="0" />
                    <asp:ListItem Text="已审核" Value="1" />
                </asp:DropDownList></span>
                <span>获奖日期：<asp:TextBox ID="time1" runat="server" CssClass="date" /> 至 <asp:TextBox ID="time2" runat="server" CssClass="date" /></span>
                <asp:Button ID="Button5" runat="server" Text="查询" OnClick="Button5_Click" />
            </div>
            <div class="toolbar">
                <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
                <asp:Button ID="btnModify" runat="server" Text="修改" OnClick="btnModify_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="LinkButton6_Click" OnClientClick="return confirm('确定删除选中的记录吗？');" />
                <asp:Button ID="btn_check" runat="server" Text="审核" OnClick="btn_check_Click" />
                <asp:Button ID="Button3" runat="server" Text="取消审核" OnClick="Button3_Click" />
            </div>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="grid" AllowSorting="true"
                OnSorting="GridView1_Sorting" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="选">
                        <ItemTemplate>
                            <asp:CheckBox ID="checkbox1" runat="server" />
                            <asp:HiddenField ID="HJ_id" runat="server" Value='<%# Eval("HJ_id") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="TeaName" HeaderText="教师" SortExpression="TeaName" />
                    <asp:BoundField DataField="DepName" HeaderText="部门" SortExpression="DepName" />
                    <asp:BoundField DataField="HJ_Name" HeaderText="获奖名称" SortExpression="HJ_Name" />
                    <asp:BoundField DataField="HJ_from" HeaderText="颁奖单位" SortExpression="HJ_from" />
                    <asp:BoundField DataField="LB_Name" HeaderText="类别" SortExpression="LB_Name" />
                    <asp:BoundField DataField="JB_Name" HeaderText="级别" SortExpression="JB_Name" />
                    <asp:BoundField DataField="DJ_Name" HeaderText="等级" SortExpression="DJ_Name" />
                    <asp:BoundField DataField="HJ_Time" HeaderText="获奖日期" SortExpression="HJ_Time" DataFormatString="{0:yyyy-MM-dd}" />
                    <asp:BoundField DataField="ter" HeaderText="学期" SortExpression="ter" />
                    <asp:TemplateField HeaderText="审核" SortExpression="HJ_Check">
                        <ItemTemplate><%# Eval("HJ_Check").ToString() == "1" ? "已审核" : "未审核" %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="HJ_BK" HeaderText="备注" />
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
    <div id="div_win" title="获奖登记">
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:HiddenField ID="IsEdit" runat="server" />
                <asp:HiddenField ID="modify" runat="server" />
                <table>
                    <tr><th>部门：</th><td><asp:DropDownList ID="HJ_Dep" runat="server" AutoPostBack="true" OnSelectedIndexChanged="HJ_Dep_SelectedIndexChanged" /></td></tr>
                    <tr><th>获奖教师：</th><td><asp:DropDownList ID="HJ_Teaid" runat="server" /></td></tr>
                    <tr><th>获奖类别：</th><td><asp:DropDownList ID="HJ_Typeid" runat="server" /></td></tr>
                    <tr><th>获奖级别：</th><td><asp:DropDownList ID="HJ_JBid" runat="server" /></td></tr>
                    <tr><th>获奖等级：</th><td><asp:DropDownList ID="HJ_DJid" runat="server" /></td></tr>
                    <tr><th>获奖名称：</th><td><asp:TextBox ID="HJ_Name" runat="server" /></td></tr>
                    <tr><th>颁奖单位：</th><td><asp:TextBox ID="HJ_from" runat="server" /></td></tr>
                    <tr><th>获奖日期：</th><td><asp:TextBox ID="HJ_Time" runat="server" CssClass="date" /></td></tr>
                    <tr><th>备注：</th><td><asp:TextBox ID="HJ_BK" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
                </table>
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
