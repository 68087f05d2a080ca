<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.WebForm1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>产品清单</title></head>
<body>
<form id="Form1" runat="server">
<h2>产品清单</h2>
<table>
    <tr><td>清单编号</td><td><asp:TextBox ID="txt_ProductID" runat="server" /></td><td>清单名称</td><td><asp:TextBox ID="txt_ProductListName" runat="server" /></td></tr>
    <tr><td>产品</td><td colspan="3"><asp:ListBox ID="lb_PickProduct" runat="server" SelectionMode="Multiple" Rows="6" Width="300" /></td></tr>
    <tr><td>是否有效</td><td><asp:RadioButtonList ID="rbl_Isvalid" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">有效</asp:ListItem><asp:ListItem Value="0">无效</asp:ListItem></asp:RadioButtonList></td>
        <td>备注</td><td><asp:TextBox ID="txt_Note" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btn_BagSave" runat="server" Text="保存" /> <asp:Button ID="btn_BagReset" runat="server" Text="重置" /> <span id="span" runat="server"></span></p>
<h3>数量</h3>
<p>分销商类型 <asp:DropDownList ID="ddl_ResellerType" runat="server" /> 产品清单 <asp:DropDownList ID="ddl_ProductList" runat="server" />
   城市级别 <asp:DropDownList ID="ddl_CityDis" runat="server" /> 卖场级别 <asp:DropDownList ID="ddl_SalePlaceLevel" runat="server" /></p>
<p>区域 <asp:DropDownList ID="ddl_SubArea" runat="server" /> <asp:DropDownList ID="ddl_Province" runat="server" />
   <asp:DropDownList ID="ddl_CityArea" runat="server" /> <asp:DropDownList ID="ddl_City" runat="server" />
   <asp:Button ID="btn_Search" runat="server" Text="查询" /> <asp:Button ID="btn_Reset" runat="server" Text="重置" /></p>
<asp:DataGrid ID="dg_Count" runat="server" />
<p>一季度 <asp:TextBox ID="txt_Q1" runat="server" /> 二季度 <asp:TextBox ID="txt_Q2" runat="server" /> 三季度 <asp:TextBox ID="txt_Q3" runat="server" /> 四季度 <asp:TextBox ID="txt_Q4" runat="server" /></p>
<p><asp:Button ID="btn_CountSave" runat="server" Text="保存" /> <asp:Button ID="btn_CountReset" runat="server" Text="重置" /> <asp:Button ID="Button1" runat="server" Text="返回" />
   <asp:Label ID="Label1" runat="server" /></p>
</form>
</body>
</html>
