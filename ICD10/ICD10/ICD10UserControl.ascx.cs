/*
 * Renders one ICD-10 HTML page fetched through ICD10ServiceMain.readHTMLContent and tracks which
 * page is shown. Page_Load takes the page from the "file" query string, else from the SelectedPage
 * hidden field kept across postbacks, else the start page, and derives the page's ontology URI
 * from its file name. Every load goes through readContent, which sets the content literal,
 * remembers the file and reports the URI to the owning web part for its connected consumers.
 * Page_Load also records in IsConnected whether any connection on the page has an ICD10 part as
 * provider. PreRender registers the scripts and style sheets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Taxonomy;
using Microsoft.SharePoint.Utilities;
using ICD10_Services;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI.WebControls.WebParts;


namespace ICD10.ICD10
{
    public partial class ICD10UserControl : UserControl
    {
        private const string START_PAGE = "ICD-10/start.html";
        public ICD10UserControl()
            : base()
        {
            PreRender += new EventHandler(WebPart_ClientScript_PreRender);
        }

        private ICD10 _webPartControl;
        public ICD10 WebPartControl
        {
            get { return _webPartControl; }
            set
            {
                _webPartControl = value;
            }
        }

        /// <summary>
        /// Falls back to a new empty dictionary when no web part is attached, so reads find no keys
        /// and writes are not kept.
        /// </summary>
        public IDictionary<string, ReadOnlyCollection<string>> UserData
        {
            get
            {
                if (WebPartControl != null)
                    return WebPartControl.UserData;
                else
                    return new Dictionary<string, ReadOnlyCollection<string>>();
            }
        }

        public void SetError(string text)
        {
            Error.Text = text;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string file = Request.QueryString["file"];

            // Cleared on each load so an error from an earlier request is not shown again.
            Error.Text = "";

            if (file != null && file != "")
            {
                try
                {
                    // Takes the base name between the last "/" and ".html". For
                    // "ICD-10/A/A01.html", LastIndexOf("/") is 8 and IndexOf(".html") is 12, so
                    // Substring(9, 3) gives "A01".
                    string ns = file.Substring(file.LastIndexOf("/") + 1, file.IndexOf(".html") - file.LastIndexOf("/") - 1);
                    // Pages opened by link use the empty-GUID term store id, and the URI is a
                    // fixed ontology prefix with the base name as fragment.
                    readContent(Guid.Empty.ToString(), file, "http://ontology.example/ontologies/ICD-10_2012-09-21#" + ns);
                }
                catch (Exception ex)
                {
                    Error.Text = string.Format("Could not read '{0}'. Exception occured: {1}", SPEncode.HtmlEncode(file), SPEncode.HtmlEncode(ex.Message));
                }
            }
            else
            {
                try
                {
                    if (SelectedPage.Value == "")
                    {
                        // The start page is read with an empty URI.
                        readContent(Guid.Empty.ToString(), START_PAGE, "");
                    }
                    else
                    {
                        string ns = SelectedPage.Value.Substring(SelectedPage.Value.LastIndexOf("/") + 1, SelectedPage.Value.IndexOf(".html") - SelectedPage.Value.LastIndexOf("/") - 1);
                        readContent(Guid.Empty.ToString(), SelectedPage.Value, "http://ontology.example/ontologies/ICD-10_2012-09-21#" + ns);
                    }
                }
                catch (Exception ex)
                {
                    Error.Text = string.Format("Could not read '{0}'. Exception occured: {1}", START_PAGE, SPEncode.HtmlEncode(ex.Message));
                }
            }

            SPWebPartManager spWebPartManager = (SPWebPartManager)WebPartManager.GetCurrentWebPartManager(Page);

            // Get Web Part Connections collection.
            WebPartConnectionCollection connections = spWebPartManager.Connections;
            bool hasConnected = false;
            foreach (WebPartConnection wpc in connections)
            {
                // Becomes true once any connection's provider ID matches an ICD10 web part on the
                // page. It is stored as "True" or "False" for the page's client side.
                hasConnected = hasConnected || spWebPartManager.WebParts.Cast<Microsoft.SharePoint.WebPartPages.WebPart>().Any(x => x.ID == wpc.ProviderID && x is ICD10);
            }
            IsConnected.Value = hasConnected.ToString();
        }

        /// <summary>
        /// Needs WebPartControl set, as the owning web part does. If the service call throws,
        /// SelectedPage and SelectedURI keep their previous values, because they are assigned after
        /// it.
        /// </summary>
        public void readContent(string termstoreId, string file, string uri)
        {
            Content.Text = ICD10ServiceMain.readHTMLContent(termstoreId, file, uri);
            SelectedPage.Value = file;
            WebPartControl.SelectedURI = uri;

        }

        /// <summary>
        /// Each include is registered under its own key, so it is emitted once per page even with
        /// several instances of this control.
        /// </summary>
        private void WebPart_ClientScript_PreRender(object sender, EventArgs e)
        {
            this.Page.ClientScript.RegisterClientScriptInclude(
              "jquery", "/~/_layouts/ICD10/Scripts/jquery-1.7.2.min.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
              "jquery.json", "/~/_layouts/ICD10/Scripts/jquery.json-2.4.min.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
              "jquery.cookie", "/~/_layouts/ICD10/Scripts/jquery.cookie.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
              "xbreadcrumbs", "/~/_layouts/ICD10/Scripts/xbreadcrumbs.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
                "jquery.url", "/~/_layouts/ICD10/Scripts/jquery.url-2.2.1.js");
            this.Page.ClientScript.RegisterClientScriptInclude(
                "icd10", "/~/_layouts/ICD10/Scripts/ICD10.js");
            string siteUrl = SPContext.Current.Site.Url;
            Microsoft.SharePoint.WebControls.CssRegistration.Register(siteUrl + @"/_layouts/ICD10/Css/icd10.css");
            Microsoft.SharePoint.WebControls.CssRegistration.Register(siteUrl + @"/_layouts/ICD10/Css/xbreadcrumbs.css");
        }

    }
}
