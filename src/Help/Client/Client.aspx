<%@ Page Language="C#" Inherits="TV4Home.WebInterface.UI.Help.Client.Client" %>
<!DOCTYPE html>
<html>
<head><title>Client help</title></head>
<body>
<h1>Client help</h1>
</body>
</html>
