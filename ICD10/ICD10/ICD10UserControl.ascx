<%@ Control Language="C#" AutoEventWireup="true" Inherits="ICD10.ICD10.ICD10UserControl" %>
<div class="icd10">
    <asp:Label ID="Error" runat="server" />
    <asp:Literal ID="Content" runat="server" />
    <asp:HiddenField ID="SelectedPage" runat="server" />
    <asp:HiddenField ID="IsConnected" runat="server" />
</div>
