<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.TestSend" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>短信接口测试</title></head>
<body>
<form id="Form1" runat="server">
<h2>短信接口测试</h2>
<p>短信请求 / 发送报告 (XML)<br />
<asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="6" Columns="80" Text="&lt;SMS&gt;&lt;SystemID&gt;HR&lt;/SystemID&gt;&lt;Mobile&gt;13800000001&lt;/Mobile&gt;&lt;Content&gt;测试短信&lt;/Content&gt;&lt;/SMS&gt;" /></p>
<p><asp:Button ID="Button1" runat="server" Text="SMSDispose.Receive" /> <asp:Button ID="Button2" runat="server" Text="SMSReply.ReturnResult" />
   <asp:Button ID="Button3" runat="server" Visible="false" /> <asp:Button ID="Button4" runat="server" Visible="false" /></p>
<p>用户回复 (XML)<br />
<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="6" Columns="80" Text="&lt;SMS&gt;&lt;Mobile&gt;13800000001&lt;/Mobile&gt;&lt;Content&gt;收到&lt;/Content&gt;&lt;/SMS&gt;" /></p>
<p><asp:Button ID="Button5" runat="server" Text="SMSReply.Receive" /></p>
</form>
</body>
</html>
