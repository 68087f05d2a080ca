<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>退出</title></head>
<body>
<h2>已退出</h2>
<p><a href="Default.aspx">重新登录</a></p>
</body>
</html>
