<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.assigncourse" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>分配教师</title></head>
<body>
<form id="form1" runat="server">
<h2>分配教师</h2>
<p>编号 <asp:TextBox ID="Textbox_id" runat="server" />
   <asp:CustomValidator ID="CustomV_id" runat="server" ControlToValidate="Textbox_id" ErrorMessage="编号已存在" /></p>
<p>教师 <asp:DropDownList ID="Dropdownlist_teacher" runat="server" /> 课程 <asp:DropDownList ID="Dropdownlist_course" runat="server" /></p>
<p>学期 <asp:TextBox ID="Textbox_year" runat="server" /></p>
<p><asp:Button ID="Button_ok" runat="server" Text="确定" /> <asp:Button ID="Button_back" runat="server" Text="返回" CausesValidation="false" />
   <asp:Label ID="Lable_note" runat="server" /></p>
</form>
</body>
</html>
