<%@ Page Language="C#" AutoEventWireup="true" Inherits="topframe" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <link rel="stylesheet" href="/css/style.css" />
</head>
<body class="top">
    <span class="title">N25 学校管理系统</span>
    <a class="logout" href="logout1.aspx" target="_top">退出系统</a>
</body>
</html>
