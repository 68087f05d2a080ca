<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.MessageFromUser" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户上行短信</title></head>
<body>
<form id="Form1" runat="server">
<h2>用户上行短信</h2>
<p>手机号 <asp:TextBox ID="tb_mobile" runat="server" /> 收到日期 <asp:TextBox ID="tb_sdt" runat="server" /> 至 <asp:TextBox ID="tb_edt" runat="server" />
   <asp:Button ID="bt_query" runat="server" Text="查询" /> <asp:Button ID="bt_down" runat="server" Text="导出Excel" /></p>
<p>共 <asp:Label ID="L_Count" runat="server" Text="0" /> 条 <asp:DropDownList ID="ddl_page" runat="server" AutoPostBack="true" /></p>
<asp:DataGrid ID="dg_List" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateColumn HeaderText="序号" />
        <asp:BoundColumn DataField="UserMobile" HeaderText="手机号" />
        <asp:BoundColumn DataField="MessageContent" HeaderText="消息" />
        <asp:BoundColumn DataField="SubmitTime" HeaderText="收到日期" />
        <asp:BoundColumn DataField="RequestTime" HeaderText="获取日期" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
