<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.RequestCodeInfoList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上行短信代码</title></head>
<body>
<h2>上行短信代码</h2>
<p><a href="RequestCodeInfoEdit.aspx">代码维护</a></p>
</body>
</html>
