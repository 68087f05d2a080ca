<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.addgrade" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>录入成绩</title></head>
<body>
<form id="form1" runat="server">
<h2>录入成绩</h2>
<p>学号 <asp:TextBox ID="Textbox_studentid" runat="server" AutoPostBack="true" CausesValidation="false" />
   <asp:CustomValidator ID="Cv_id" runat="server" ControlToValidate="Textbox_studentid" ErrorMessage="无此学生" /></p>
<p>课程 <asp:DropDownList ID="Dropdownlist_course" runat="server" /></p>
<p>学期 <asp:TextBox ID="Textbox_term" runat="server" MaxLength="10" /> 成绩 <asp:TextBox ID="Textbox_grade" runat="server" /></p>
<p><asp:Button ID="Button_ok" runat="server" Text="确定" /> <asp:Button ID="Button_back" runat="server" Text="返回" CausesValidation="false" />
   <asp:Label ID="Lable_note" runat="server" /></p>
</form>
</body>
</html>
