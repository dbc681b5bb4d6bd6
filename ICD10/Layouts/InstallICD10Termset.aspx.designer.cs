namespace ICD10.Layouts
{
    public partial class InstallICD10Termset
    {
        protected System.Web.UI.WebControls.Label ErrorMessage;

        protected System.Web.UI.WebControls.DropDownList Termstores;

        protected System.Web.UI.WebControls.Label TermstoreName;
    }
}
