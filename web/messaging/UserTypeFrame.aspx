<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserTypeFrame" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户类型</title></head>
<frameset cols="240,*">
    <frame name="leftframe" src="TreeLeft.aspx" />
    <frame name="rightframe" src="UserTypeInfoEdit.aspx?id=-1" />
</frameset>
</html>
