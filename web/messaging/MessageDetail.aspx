<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.MessageDetail" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>短信内容查看</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lbl_Content" runat="server" />
</form>
</body>
</html>
