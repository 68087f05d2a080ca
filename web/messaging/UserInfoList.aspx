<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserInfoList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.Web" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户管理</title></head>
<body>
<form id="Form1" runat="server">
<h2>用户管理</h2>
<p>系统 <asp:DropDownList ID="ddl_System" runat="server" AutoPostBack="true" /> 类型 <asp:DropDownList ID="ddl_SystemType" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_type" runat="server" /></p>
<p>区域 <asp:DropDownList ID="ddl_area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_SubArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_CityArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_City" runat="server" /></p>
<p>用户 <asp:TextBox ID="txt_UserID" runat="server" /> 姓名 <asp:TextBox ID="txt_UserName" runat="server" /></p>
<p><asp:CheckBox ID="chk_" runat="server" Text="按区域名称查询" />
   <asp:DropDownList ID="ddl_AreaType" runat="server"><asp:ListItem Value="0">大区</asp:ListItem><asp:ListItem Value="1">分区</asp:ListItem><asp:ListItem Value="2">省份</asp:ListItem><asp:ListItem Value="3">地市</asp:ListItem><asp:ListItem Value="4">城市</asp:ListItem></asp:DropDownList>
   <asp:TextBox ID="txt_areatype" runat="server" /></p>
<p><asp:Button ID="btn_select" runat="server" Text="查询" /> <asp:Button ID="btn_UpdatePL" runat="server" Text="批量修改" /></p>
<asp:DataGrid ID="dg_UserList" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="ValidName" HeaderText="状态" />
        <asp:BoundColumn DataField="UserMobile" HeaderText="手机" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:BoundColumn DataField="Area" HeaderText="大区" />
        <asp:BoundColumn DataField="Province" HeaderText="省份" />
        <asp:BoundColumn DataField="City" HeaderText="城市" />
        <asp:TemplateColumn><ItemTemplate><asp:Button ID="btn_Update" runat="server" CommandName="u" Text="查看" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" />
</form>
</body>
</html>
