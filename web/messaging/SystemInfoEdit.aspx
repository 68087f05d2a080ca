<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.SystemInfoEdit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>业务系统</title></head>
<body>
<form id="Form1" runat="server">
<h2>业务系统</h2>
<table>
    <tr><td>编号</td><td><asp:TextBox ID="txt_SystemID" runat="server" MaxLength="20" /></td></tr>
    <tr><td>名称</td><td><asp:TextBox ID="txt_SystemName" runat="server" /></td></tr>
    <tr><td>说明</td><td><asp:TextBox ID="txt_SystemDesc" runat="server" /></td></tr>
    <tr><td>地址</td><td><asp:TextBox ID="txt_SystemIP" runat="server" /></td></tr>
    <tr><td>状态</td><td><asp:DropDownList ID="dpl_IsOpen" runat="server"><asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>短信参数</td><td><asp:DropDownList ID="dpl_UnitTime" runat="server" /></td></tr>
    <tr><td>联系人</td><td><asp:TextBox ID="txt_ContactName" runat="server" /></td></tr>
    <tr><td>电话</td><td><asp:TextBox ID="txt_ContactPhone" runat="server" /></td></tr>
    <tr><td>邮件</td><td><asp:TextBox ID="txt_ContactEmail" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btn_submit" runat="server" Text="提交" /> <asp:Button ID="btn_back" runat="server" Text="返回" /></p>
</form>
</body>
</html>
