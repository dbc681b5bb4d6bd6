<%@ Page Language="C#" %>
<%@ Register TagPrefix="sp" Namespace="Microsoft.SharePoint.WebPartPages" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="wp" Namespace="System.Web.UI.WebControls.WebParts" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="stub" Namespace="Stubs" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="icd" Namespace="ICD10.ICD10" Assembly="ICD10" %>
<%-- Example web part page: the ICD10 part provides to the term tree; the tool pane edits the ICD10 part. --%>
<html>
<head runat="server"><title>ICD-10</title></head>
<body>
    <form runat="server">
        <sp:SPWebPartManager ID="Manager" runat="server">
            <Connections>
                <wp:WebPartConnection ProviderID="Icd10" ConsumerID="Tree" />
            </Connections>
        </sp:SPWebPartManager>
        <stub:TermTree ID="Tree" runat="server" />
        <icd:ICD10 ID="Icd10" runat="server" />
        <sp:ToolPane ID="Pane" SelectedWebPartID="Icd10" runat="server" />
    </form>
</body>
</html>
