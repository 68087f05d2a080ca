<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.correct_course" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改分配</title></head>
<body>
<form id="form1" runat="server">
<h2>修改分配</h2>
<p>课号 <asp:TextBox ID="Textbox_course" runat="server" ReadOnly="true" /></p>
<p>教师 <asp:DropDownList ID="Dropdownlist_teacher" runat="server" /> 学期 <asp:TextBox ID="Textbox_year" runat="server" /></p>
<p><asp:Button ID="Button_ok" runat="server" Text="修改" /> <asp:Button ID="Button_delete" runat="server" Text="删除" />
   <asp:Label ID="Lable_note" runat="server" /></p>
<p><a href="managecourse.aspx">返回</a></p>
</form>
</body>
</html>
