<%@ Page Language="C#" %>
<%@ Register TagPrefix="sp" Namespace="Microsoft.SharePoint.WebPartPages" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="icd" Namespace="ICD10.ICD10" Assembly="ICD10" %>
<%-- Example web part page: the ICD10 part alone, connected to nothing. --%>
<html>
<head runat="server"><title>ICD-10</title></head>
<body>
    <form runat="server">
        <sp:SPWebPartManager ID="Manager" runat="server" />
        <icd:ICD10 ID="Icd10" runat="server" />
    </form>
</body>
</html>
