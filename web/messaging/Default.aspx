<%@ Page Language="C#" Inherits="Lenovo.Web.UI.Page" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>短信管理</title></head>
<body>
<h2>短信管理</h2>
<ul>
    <li><a href="SystemInfoList.aspx">业务系统</a></li>
    <li><a href="SystemUnitTimeMessageCountEdit.aspx">单位时间短信数</a></li>
    <li><a href="ReadDataConfig.aspx">数据配置</a></li>
    <li><a href="UserTypeFrame.aspx">用户类型</a></li>
    <li><a href="UserInfoList.aspx">用户管理</a></li>
    <li><a href="UpdateUsers.aspx">批量修改用户短信接收</a></li>
    <li><a href="InsideOpenMessage.aspx">我的短信接收</a></li>
    <li><a href="UserRight.aspx">区域权限</a></li>
    <li><a href="UserRight_query.aspx">区域权限查询</a></li>
    <li><a href="RoleList.aspx">角色</a></li>
    <li><a href="RequestCodeInfoList.aspx">上行短信代码</a></li>
    <li><a href="SMSGroupInfo.aspx">我的组</a></li>
    <li><a href="SendMessage.aspx">群发短信</a></li>
    <li><a href="MessageSelect.aspx">已发短信查询</a></li>
    <li><a href="MessageSystemCollect.aspx">短信统计</a></li>
    <li><a href="MessageFromUser.aspx">用户上行短信</a></li>
    <li><a href="TestSend.aspx">短信接口测试</a></li>
    <li><a href="WebForm1.aspx">产品清单</a></li>
</ul>
</body>
</html>
