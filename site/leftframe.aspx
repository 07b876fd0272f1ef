<%@ Page Language="C#" AutoEventWireup="true" Inherits="leftframe" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <!--#include file="include/head.html" -->
</head>
<body class="left">
    <div id="man_nav"></div>
    <div id="sub_nav"></div>
    <script>load_menu();</script>
</body>
</html>
