<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserSendMessage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.Web" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择接收人</title></head>
<body>
<form id="Form1" runat="server">
<h2>选择接收人</h2>
<p>系统 <asp:DropDownList ID="dpl_System" runat="server" AutoPostBack="true" /> 类型 <asp:DropDownList ID="ddl_SystemType" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="dpl_type" runat="server" AutoPostBack="true" /> 级别 <asp:DropDownList ID="ddl_Level" runat="server" /> 产品 <asp:DropDownList ID="ddl_Product" runat="server" /></p>
<p>区域 <asp:DropDownList ID="dpl_area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="dpl_SubArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="dpl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="dpl_CityArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="dpl_City" runat="server" /></p>
<p>用户 <asp:TextBox ID="txt_UserID" runat="server" /> 姓名 <asp:TextBox ID="txt_UserName" runat="server" /> <asp:Button ID="btn_Search" runat="server" Text="查询" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chk_Single" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="IsAdded" HeaderText="已加入" />
        <asp:BoundColumn DataField="UserMobile" HeaderText="手机" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:BoundColumn DataField="Area" HeaderText="大区" />
        <asp:BoundColumn DataField="City" HeaderText="城市" />
    </Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" />
<p><asp:CheckBox ID="chk_All" runat="server" AutoPostBack="true" Text="选择全部查询结果" /> <asp:Button ID="btn_Addlist" runat="server" Text="加入发送列表" /></p>
</form>
</body>
</html>
