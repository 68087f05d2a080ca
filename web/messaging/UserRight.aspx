<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserRightEdit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>区域权限</title></head>
<body>
<form id="Form1" runat="server">
<h2>区域权限</h2>
<p>区域 <asp:DropDownList ID="ddl_Area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_SubArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_CityArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_City" runat="server" /> <asp:Button ID="btn_ResultSearch" runat="server" Text="查询已有权限的用户" /></p>
<p><asp:Label ID="Label1" runat="server" Text="HR用户" /> <asp:TextBox ID="txt_user" runat="server" /> <asp:Button ID="btn_search" runat="server" Text="查找" /></p>
<table>
    <tr><td>待选用户<br /><asp:ListBox ID="lib_WaitAdd" runat="server" SelectionMode="Multiple" Rows="12" Width="200" /></td>
        <td><asp:Button ID="btn_Add" runat="server" Text="&gt;&gt;" /><br /><asp:Button ID="btn_Del" runat="server" Text="&lt;&lt;" /></td>
        <td>有权限的用户<br /><asp:ListBox ID="lib_HadAdd" runat="server" SelectionMode="Multiple" Rows="12" Width="200" /></td></tr>
</table>
<p><asp:Button ID="btn_Save" runat="server" Text="保存" /> <asp:Button ID="btn_Return" runat="server" Text="返回" /></p>
</form>
</body>
</html>
