/*
 * Lists the term stores of the current site's taxonomy session in a drop-down and echoes the
 * selected store name into a label. The list is filled only on the first request, and postbacks
 * keep the items from view state. AutoPostBack makes each selection change post back, so Page_Load
 * updates the label. PreRender adds the jQuery scripts and the install style sheet.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Taxonomy;

namespace ICD10.Layouts
{
    public partial class InstallICD10Termset : LayoutsPageBase
    {
        public InstallICD10Termset() : base()
        {
            PreRender += new EventHandler(WebPart_ClientScript_PreRender);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Filling the list on postbacks too would add every store a second time.
                setTermstores();
            }
            Termstores.AutoPostBack = true;
            TermstoreName.Text = Termstores.SelectedValue;

        }

        private void setTermstores()
        {
            TaxonomySession session = new TaxonomySession(SPContext.Current.Site);
            foreach (TermStore termstore in session.TermStores)
            {
                // The name serves as both text and value, so SelectedValue is the store name.
                Termstores.Items.Add(new ListItem(termstore.Name, termstore.Name));
            }
        }

         private void WebPart_ClientScript_PreRender(object sender, EventArgs e)
        {
            this.Page.ClientScript.RegisterClientScriptInclude(
              "jquery", "/~/_layouts/ICD10/Scripts/jquery-1.7.2.min.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
              "jquery.json", "/~/_layouts/ICD10/Scripts/jquery.json-2.4.min.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
              "jquery.cookie", "/~/_layouts/ICD10/Scripts/jquery.cookie.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
                "jquery.url", "/~/_layouts/ICD10/Scripts/jquery.url-2.2.1.js");
           
            string siteUrl = SPContext.Current.Site.Url;
            Microsoft.SharePoint.WebControls.CssRegistration.Register(siteUrl + @"/_layouts/ICD10/Css/icd10_install.css");
           
        }

    }
}
