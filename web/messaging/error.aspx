<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.error" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>错误</title></head>
<body>
<h2>错误</h2>
<p>
</p>
</body>
</html>
