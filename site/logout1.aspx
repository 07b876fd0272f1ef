<%@ Page Language="C#" AutoEventWireup="true" Inherits="logout1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>退出</title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
