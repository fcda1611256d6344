<%@ Page Language="C#" Inherits="TV4Home.WebInterface.UI.Help.Help" %>
<!DOCTYPE html>
<html>
<head><title>Help</title></head>
<body>
<h1>Help</h1>
<p><a href="Client/Client.aspx">Client</a></p>
</body>
</html>
