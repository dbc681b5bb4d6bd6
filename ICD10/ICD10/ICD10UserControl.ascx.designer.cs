namespace ICD10.ICD10
{
    public partial class ICD10UserControl
    {
        protected System.Web.UI.WebControls.Label Error;

        protected System.Web.UI.WebControls.Literal Content;

        protected System.Web.UI.WebControls.HiddenField SelectedPage;

        protected System.Web.UI.WebControls.HiddenField IsConnected;
    }
}
