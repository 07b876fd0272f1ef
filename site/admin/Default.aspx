<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
