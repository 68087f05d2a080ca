<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.updatepwd" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="form1" runat="server">
<h2>修改密码</h2>
<p><asp:LinkButton ID="LinkButton1" runat="server" CausesValidation="false">个人信息</asp:LinkButton> | <asp:LinkButton ID="LinkButton2" runat="server" CausesValidation="false">我的成绩</asp:LinkButton> | <asp:LinkButton ID="LinkButton3" runat="server" CausesValidation="false">选课</asp:LinkButton> | <asp:LinkButton ID="LinkButton4" runat="server" CausesValidation="false">我的课程</asp:LinkButton></p>
<p>原密码 <asp:TextBox ID="Textbox_oldpwd" runat="server" TextMode="Password" /></p>
<p>新密码 <asp:TextBox ID="Textbox_newpwd" runat="server" TextMode="Password" /></p>
<p>确认新密码 <asp:TextBox ID="Textbox_newpwd2" runat="server" TextMode="Password" />
   <asp:CompareValidator ID="Cv_pwd" runat="server" ControlToValidate="Textbox_newpwd2" ControlToCompare="Textbox_newpwd" ErrorMessage="两次输入的密码不同" /></p>
<p><asp:Button ID="Button_ok" runat="server" Text="确定" /> <asp:Button ID="Button_back" runat="server" Text="退出" CausesValidation="false" />
   <asp:Label ID="Lable_note" runat="server" /></p>
</form>
</body>
</html>
