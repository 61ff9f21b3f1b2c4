<%-- The panchang report page; its work is in src/PanchangReportPart1.cs, built into bin/DallaRa.dll by stubs/start. --%>
<%@ Page Language="C#" Inherits="DallaRa.PanchangReport" %>
<!DOCTYPE html>
<html>
<head><title>Panchang</title></head>
<body>
<asp:Label ID="Message" runat="server" />
<asp:Table ID="Report" runat="server" />
</body>
</html>
