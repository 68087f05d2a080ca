<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserTypeInfoEdit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户类型</title></head>
<body>
<form id="Form1" runat="server">
<h2>用户类型</h2>
<table>
    <tr><td>类型</td><td><asp:Label ID="lbl_UserTypeName" runat="server" /><asp:TextBox ID="txt_UserTypeName" runat="server" /></td></tr>
    <tr><td>上级类型</td><td><asp:Label ID="lbl_ParentName" runat="server" /></td></tr>
    <tr id="tr_System" runat="server"><td>系统</td><td><asp:DropDownList ID="dpl_System" runat="server" /></td></tr>
    <tr><td>创建</td><td><asp:Label ID="lbl_CreatedByITCODE" runat="server" /> <asp:Label ID="lbl_CreatedTime" runat="server" /></td></tr>
    <tr><td>修改</td><td><asp:Label ID="lbl_UpdatedByITCODE" runat="server" /> <asp:Label ID="lbl_UpdatedTime" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btn_add" runat="server" Text="添加子类型" /> <asp:Button ID="btn_update" runat="server" Text="修改" />
   <asp:Button ID="btn_del" runat="server" Text="删除" /> <asp:Button ID="btn_Submit" runat="server" Text="提交" />
   <asp:Button ID="btn_cancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
