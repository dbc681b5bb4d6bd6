<%@ Page Language="C#" %>
<%@ Register TagPrefix="sp" Namespace="Microsoft.SharePoint.WebPartPages" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="wp" Namespace="System.Web.UI.WebControls.WebParts" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="stub" Namespace="Stubs" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="icd" Namespace="ICD10.ICD10" Assembly="ICD10" %>
<%-- Example web part page: the term tree and the ICD10 part, connected both ways. --%>
<html>
<head runat="server"><title>ICD-10</title></head>
<body>
    <form runat="server">
        <sp:SPWebPartManager ID="Manager" runat="server">
            <Connections>
                <wp:WebPartConnection ProviderID="Tree" ConsumerID="Icd10" />
                <wp:WebPartConnection ProviderID="Icd10" ConsumerID="Tree" />
            </Connections>
        </sp:SPWebPartManager>
        <stub:TermTree ID="Tree" runat="server" />
        <icd:ICD10 ID="Icd10" runat="server" />
    </form>
</body>
</html>
