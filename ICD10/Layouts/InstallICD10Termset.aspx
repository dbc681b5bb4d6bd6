<%@ Page Language="C#" AutoEventWireup="true" Inherits="ICD10.Layouts.InstallICD10Termset" %>
<html>
<head runat="server"><title>Install ICD-10 term set</title></head>
<body>
    <form runat="server">
        <asp:Label ID="ErrorMessage" runat="server" />
        <asp:DropDownList ID="Termstores" runat="server" />
        <asp:Label ID="TermstoreName" runat="server" />
    </form>
</body>
</html>
