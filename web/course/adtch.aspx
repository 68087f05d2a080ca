<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.addteacher" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>添加教师</title></head>
<body>
<form id="form1" runat="server">
<h2>添加教师</h2>
<p>工号 <asp:TextBox ID="Textbox_id" runat="server" />
   <asp:CustomValidator ID="Cv_id" runat="server" ControlToValidate="Textbox_id" ValidateEmptyText="true" ErrorMessage="工号已存在" /></p>
<p>姓名 <asp:TextBox ID="Textbox_name" runat="server" /> 学院 <asp:DropDownList ID="Dropdownlist_college" runat="server"><asp:ListItem>计算机学院</asp:ListItem><asp:ListItem>数学学院</asp:ListItem><asp:ListItem>外语学院</asp:ListItem></asp:DropDownList></p>
<p><asp:Button ID="Buttton_add" runat="server" Text="添加" /> <asp:Label ID="Lable_note" runat="server" /></p>
<p><a href="manageteacher.aspx">返回</a></p>
</form>
</body>
</html>
