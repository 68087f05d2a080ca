<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.InsideOpenMessage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的短信接收</title></head>
<body>
<form id="Form1" runat="server">
<h2>我的短信接收</h2>
<p><asp:Label ID="Label1" runat="server" /></p>
<asp:DataGrid ID="dg_UserOpenMessage" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="SystemID" HeaderText="系统编号" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:BoundColumn DataField="SMSOpenTime" HeaderText="开通时间" />
        <asp:BoundColumn DataField="ReceiveState" HeaderText="状态" />
        <asp:TemplateColumn><ItemTemplate><asp:LinkButton runat="server" CommandName="open" CommandArgument='<%# Eval("ID") %>' Text="关闭" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><asp:LinkButton runat="server" CommandName="open" CommandArgument='<%# Eval("ID") %>' Text="开通" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
