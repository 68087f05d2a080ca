<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.RoleList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>角色</title></head>
<body>
<form id="Form1" runat="server">
<h2>角色</h2>
<p>名称 <asp:TextBox ID="txt_RoleName" runat="server" />
   <asp:DropDownList ID="ddl_Isvalid" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">有效</asp:ListItem><asp:ListItem Value="0">无效</asp:ListItem></asp:DropDownList>
   <asp:Button ID="btn_Query" runat="server" Text="查询" /> <asp:Button ID="btn_Add" runat="server" Text="添加角色" /></p>
<asp:DataGrid ID="dg_RoleList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="RoleID" HeaderText="编号" />
        <asp:BoundColumn DataField="RoleName" HeaderText="名称" />
        <asp:BoundColumn DataField="LevelMark" HeaderText="发送级别" />
        <asp:BoundColumn DataField="IsValid" HeaderText="状态" />
        <asp:BoundColumn DataField="SendLimitCount" HeaderText="发送限量" />
        <asp:TemplateColumn><ItemTemplate><asp:Button ID="btn_Del" runat="server" CommandName="D" Text="删除" /></ItemTemplate></asp:TemplateColumn>
        <asp:ButtonColumn ButtonType="LinkButton" CommandName="U" Text="修改" />
        <asp:ButtonColumn ButtonType="LinkButton" CommandName="A" Text="用户" />
    </Columns>
</asp:DataGrid>
<p>共 <asp:Label ID="lbl_DataCount" runat="server" /> 条, <asp:Label ID="lbl_PageCount" runat="server" /> 页, 第 <asp:DropDownList ID="ddl_PageNo" runat="server" AutoPostBack="true" /> 页</p>
</form>
</body>
</html>
