/*
 * Exposes ICD10ServiceMain.readHTMLContent as a static page method, so client script can fetch a
 * page's HTML with the same three arguments the user control uses.
 */
using System;
using Microsoft.SharePoint.WebControls;
using ICD10_Services;
using System.Web.Services;
using Microsoft.SharePoint.Taxonomy;

namespace ICD10.Layouts.ICD10
{
    public partial class ICD10_Ajax : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        [WebMethod]
        public static string getICD10Content(string termstoreId, string file, string uri)
        {
            return ICD10ServiceMain.readHTMLContent(termstoreId, file, uri);
        }
    }
}
