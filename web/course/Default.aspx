<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms._default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学生选课系统登录</title></head>
<body>
<form id="form1" runat="server">
<h2>学生选课系统登录</h2>
<p><asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal"><asp:ListItem Selected="True">学生</asp:ListItem><asp:ListItem>管理员</asp:ListItem></asp:RadioButtonList></p>
<p>用户名 <asp:TextBox ID="Textbox_userid" runat="server" /></p>
<p>密码 <asp:TextBox ID="Textbox_userpwd" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="Button_enter" runat="server" Text="登录" /> <asp:Label ID="Lable_note" runat="server" /></p>
</form>
</body>
</html>
