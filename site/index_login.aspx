<%@ Page Language="C#" AutoEventWireup="true" Inherits="index_login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>N25 学校管理系统 - 登录</title>
    <!--#include file="include/head.html" -->
</head>
<body class="login">
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div class="login_box">
        <h2>N25 学校管理系统</h2>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <table>
                    <tr><td>用户名：</td><td><asp:TextBox ID="user_name" runat="server" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="user_name" ErrorMessage="*" /></td></tr>
                    <tr><td>密　码：</td><td><asp:TextBox ID="user_password" runat="server" TextMode="Password" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="user_password" ErrorMessage="*" /></td></tr>
                    <tr><td>类　型：</td><td><asp:DropDownList ID="user_type" runat="server">
                        <asp:ListItem Value="00" Text="请选择用户类型" />
                        <asp:ListItem Value="1" Text="教师登陆" />
                        <asp:ListItem Value="2" Text="管理登陆" />
                    </asp:DropDownList></td></tr>
                    <tr><td>验证码：</td><td><asp:TextBox ID="TextBox1" runat="server" Width="60" />
                        <img id="captcha" src="ValidateCode.ashx" alt="验证码" onclick="ffx()" style="cursor:pointer;vertical-align:middle" /></td></tr>
                    <tr><td></td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="记住我" /></td></tr>
                    <tr><td></td><td><asp:ImageButton ID="enter" runat="server" ImageUrl="images/login.svg" AlternateText="登录" OnClick="enter_Click" /></td></tr>
                </table>
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    <div class="bottom"><asp:Label ID="Label1" runat="server" /></div>
    <asp:Label ID="l2" runat="server" />
    </form>
</body>
</html>
