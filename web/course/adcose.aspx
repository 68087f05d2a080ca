<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.addcourse" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加课程</title></head>
<body>
<form id="form1" runat="server">
<h2>添加课程</h2>
<p>课号 <asp:TextBox ID="Textbox_id" runat="server" />
   <asp:CustomValidator ID="Cv_id" runat="server" ControlToValidate="Textbox_id" ValidateEmptyText="true" ErrorMessage="课号已存在" /></p>
<p>课程名 <asp:TextBox ID="Textbox_name" runat="server" /></p>
<p>学时 <asp:TextBox ID="Textbox_period" runat="server" /> 学分 <asp:TextBox ID="Textbox_credit" runat="server" /></p>
<p>类别 <asp:DropDownList ID="Ddl_kind" runat="server"><asp:ListItem>必修</asp:ListItem><asp:ListItem>选修</asp:ListItem></asp:DropDownList></p>
<p>备注 <asp:TextBox ID="Textbox_else" runat="server" /></p>
<p><asp:Button ID="Button_ok" runat="server" Text="添加" /> <asp:Button ID="Button_reset" runat="server" Text="重置" CausesValidation="false" />
   <asp:Label ID="Lable_note2" runat="server" /></p>
<p><a href="managecourse.aspx">返回</a></p>
</form>
</body>
</html>
