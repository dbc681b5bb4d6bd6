<%@ Page Language="C#" %>
<%@ Register TagPrefix="sp" Namespace="Microsoft.SharePoint.WebPartPages" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="wp" Namespace="System.Web.UI.WebControls.WebParts" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="icd" Namespace="ICD10.ICD10" Assembly="ICD10" %>
<%-- Example web part page: one ICD10 part provides to another. --%>
<html>
<head runat="server"><title>ICD-10</title></head>
<body>
    <form runat="server">
        <sp:SPWebPartManager ID="Manager" runat="server">
            <Connections>
                <wp:WebPartConnection ProviderID="Icd10" ConsumerID="Second" />
            </Connections>
        </sp:SPWebPartManager>
        <icd:ICD10 ID="Icd10" runat="server" />
        <icd:ICD10 ID="Second" runat="server" />
    </form>
</body>
</html>
