<%@ Page Language="C#" AutoEventWireup="true" Inherits="index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>N25 学校管理系统</title>
</head>
<frameset rows="60,*" frameborder="0">
    <frame name="topframe" src="topframe.aspx" scrolling="no" noresize="noresize" />
    <frameset cols="190,*">
        <frame name="leftframe" src="leftframe.aspx" />
        <frame name="mainframe" src="mainframe.aspx" />
    </frameset>
</frameset>
</html>
