<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UserRightList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>区域权限查询</title></head>
<body>
<form id="Form1" runat="server">
<h2>区域权限查询</h2>
<p>区域 <asp:DropDownList ID="ddl_Area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_SubArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_CityArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_City" runat="server" /></p>
<p>工号 <asp:TextBox ID="txt_UserId" runat="server" /> 姓名 <asp:TextBox ID="txt_UserName" runat="server" />
   <asp:Button ID="btn_Query" runat="server" Text="查询" /> <asp:Button ID="bt_Reset" runat="server" Text="重置" /> <asp:Button ID="Bt_Excel" runat="server" Text="导出Excel" /></p>
<asp:DataGrid ID="dg_Users" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="UserID" HeaderText="工号" />
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="Area" HeaderText="大区" />
        <asp:BoundColumn DataField="SubArea" HeaderText="分区" />
        <asp:BoundColumn DataField="Province" HeaderText="省份" />
        <asp:BoundColumn DataField="CityArea" HeaderText="地市" />
        <asp:BoundColumn DataField="City" HeaderText="城市" />
        <asp:BoundColumn DataField="RightType" HeaderText="权限类型" />
        <asp:BoundColumn DataField="RightValue" HeaderText="权限" />
    </Columns>
</asp:DataGrid>
<p>共 <asp:Label ID="lbl_DataCount" runat="server" /> 条, <asp:Label ID="lbl_PageCount" runat="server" /> 页, 第 <asp:DropDownList ID="ddl_PageNo" runat="server" AutoPostBack="true" /> 页</p>
</form>
</body>
</html>
