<%@ Page Language="C#" AutoEventWireup="true" Inherits="mainframe" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <link rel="stylesheet" href="/css/style.css" />
</head>
<body>
    <h3>欢迎使用 N25 学校管理系统</h3>
    <p>请从左边的菜单选择要打开的页面。</p>
</body>
</html>
