<%@ Page Language="C#" ValidateRequest="false" %>
<html><body><form runat="server">Received <%= Request.Form.Count %> field(s).</form></body></html>
