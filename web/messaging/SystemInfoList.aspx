<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.SystemInfoList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>业务系统</title></head>
<body>
<form id="Form1" runat="server">
<h2>业务系统</h2>
<p><asp:Button ID="btn_add" runat="server" Text="添加系统" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="SystemID" HeaderText="编号" />
        <asp:BoundColumn DataField="SystemName" HeaderText="名称" />
        <asp:BoundColumn DataField="SystemDesc" HeaderText="说明" />
        <asp:BoundColumn DataField="SystemIP" HeaderText="地址" />
        <asp:BoundColumn DataField="IsOpen" HeaderText="状态" />
        <asp:BoundColumn DataField="UnitTimeID" HeaderText="短信参数" />
        <asp:BoundColumn DataField="ContactName" HeaderText="联系人" />
        <asp:BoundColumn DataField="ContactPhone" HeaderText="电话" />
        <asp:BoundColumn DataField="ContactEmail" HeaderText="邮件" />
        <asp:BoundColumn DataField="CreatedByITCODE" HeaderText="创建人" />
        <asp:BoundColumn DataField="CreatedTime" HeaderText="创建时间" />
        <asp:BoundColumn DataField="UpdatedByITCODE" HeaderText="修改人" />
        <asp:BoundColumn DataField="UpdatedTime" HeaderText="修改时间" />
        <asp:ButtonColumn ButtonType="LinkButton" CommandName="up" Text="修改" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
