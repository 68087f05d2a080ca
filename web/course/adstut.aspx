<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.addstudent" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加学生</title></head>
<body>
<form id="form1" runat="server">
<h2>添加学生</h2>
<p>学号 <asp:TextBox ID="Textbox_id" runat="server" />
   <asp:CustomValidator ID="Cv_id" runat="server" ControlToValidate="Textbox_id" ErrorMessage="学号已存在" /></p>
<p>姓名 <asp:TextBox ID="Textbox_name" runat="server" />
   性别 <asp:DropDownList ID="Dropdownlist_sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></p>
<p>民族 <asp:TextBox ID="Textbox_nation" runat="server" /> 出生日期 <asp:TextBox ID="Textbox_birthday" runat="server" /></p>
<p>入学时间 <asp:TextBox ID="Textbox_time" runat="server" /> 班级 <asp:DropDownList ID="Dropdownlist_class" runat="server" /></p>
<p>家庭住址 <asp:TextBox ID="Textbox_home" runat="server" /> 备注 <asp:TextBox ID="Textbox_else" runat="server" /></p>
<p><asp:Button ID="Button_ok" runat="server" Text="添加" /> <asp:Button ID="Button_reset" runat="server" Text="重置" CausesValidation="false" />
   <asp:Button ID="Button_back" runat="server" Text="返回" CausesValidation="false" /> <asp:Label ID="Lbl_note" runat="server" /></p>
</form>
</body>
</html>
