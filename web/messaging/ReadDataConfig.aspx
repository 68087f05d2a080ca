<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.ReadDataConfig" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>数据配置</title></head>
<body>
<form id="Form1" runat="server">
<h2>数据配置</h2>
<p><asp:Label ID="Label1" runat="server" Text="数据源" /> <asp:DropDownList ID="DropDownList1" runat="server" /></p>
<p><asp:Label ID="Label2" runat="server" Text="地址" /> <asp:TextBox ID="TextBox1" runat="server" /></p>
<p><asp:Label ID="Label3" runat="server" Text="说明" /> <asp:TextBox ID="TextBox2" runat="server" /></p>
<p><asp:Button ID="Button2" runat="server" Text="读取" /> <asp:Button ID="btn_Save" runat="server" Text="保存" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" />
</form>
</body>
</html>
