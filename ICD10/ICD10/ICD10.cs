/*
 * Hosts the ICD-10 browser user control as a SharePoint web part, and lets parts of this type be
 * linked to each other through IWebPartParameters connections. CreateChildControls loads the user
 * control and gives it a back reference. The control uses that reference to record the URI of the
 * page it shows in SelectedURI. As a provider, the part sends that URI to consumers under the key
 * TreeViewVariable + ".URI". As a consumer, SetProvider pulls the provider's values into UserData
 * through paramCallback, builds a page path from the URI fragment and asks the user control to
 * load it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using System.ComponentModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.Taxonomy;


namespace ICD10.ICD10
{
    [ToolboxItemAttribute(false)]
    public class ICD10 : Microsoft.SharePoint.WebPartPages.WebPart , IWebPartParameters 
    {
       /// <summary>
       /// External VisualWebPart control.
       /// </summary>
       private const string _ascxPath = @"~/_CONTROLTEMPLATES/ICD10/ICD10/ICD10UserControl.ascx";
       /// <summary>
       /// Prefix of the parameter keys exchanged over connections, editable in ICD10ToolPart. A
       /// consumer only finds a provider's value when both parts use the same prefix.
       /// </summary>
       private string mTreeViewVariable = "TermNode";
       public string TreeViewVariable
       {
           get { return mTreeViewVariable; }
           set { mTreeViewVariable = value; }
       }

        protected override void CreateChildControls()
        {
            ICD10UserControl control = Page.LoadControl(_ascxPath) as ICD10UserControl;

            if (control != null)
            {
                // The back reference lets the user control write SelectedURI and read UserData of
                // this part.
                control.WebPartControl = this;
            }

            Controls.Add(control);
        }

        string _selectedURI;
        public string SelectedURI 
        { 
            get 
            {
                return _selectedURI;
            } 
            set 
            {
                _selectedURI = value;
            }
        }

        /// <summary>
        /// Parameter values received from a connected provider, keyed by parameter name. Each value
        /// sits alone in a one-element collection, so readers use index 0.
        /// </summary>
        IDictionary<string, ReadOnlyCollection<string>> _userValues = new Dictionary<string, ReadOnlyCollection<string>>();
        public IDictionary<string, ReadOnlyCollection<string>> UserData
        {
            get
            {
                return _userValues;
            }
        }

        [System.Web.UI.WebControls.WebParts.ConnectionProvider("ICD10 connector", "grasp_icd10_webpart provider")]
        public IWebPartParameters SetConnectionInterface()
        {
            return this;
        }

        [System.Web.UI.WebControls.WebParts.ConnectionConsumer("ICD10 connector", "grasp_icd10_webpart_consumer")]
        public void SetProvider(IWebPartParameters provider)
        {
            if (provider != null)
            {
                // With a provider of this class the callback runs at once, so UserData is filled
                // before the checks below.
                provider.GetParametersData(paramCallback);
                // Expects the user control at index 0, where CreateChildControls adds it.
                ICD10UserControl control = Controls[0] as ICD10UserControl;
                string varName = TreeViewVariable + ".URI";
                string varTermstoreName = TreeViewVariable + ".Termstore";
                if (control != null)
                {
                    // Both the URI and the term store id must be present and non-null; otherwise
                    // nothing is loaded from the connection.
                    if (UserData.ContainsKey(varName) && UserData.ContainsKey(varTermstoreName) && UserData[varName][0] != null && UserData[varTermstoreName][0] != null)
                    {
                        Uri myUri = new Uri(UserData[varName][0]);
                        string ns = myUri.Fragment;
                        // Example: a URI with fragment "#A01" gives Fragment "#A01", Substring(1,
                        // 1) "A" and Substring(1) "A01", so ns becomes "ICD-10/A/A01.html".
                        ns = "ICD-10/" + ns.Substring(1, 1) + "/" + ns.Substring(1) + ".html";

                        try
                        {
                            control.readContent(UserData[varTermstoreName][0], ns, UserData[varName][0]);
                        }
                        catch (Exception)
                        {
                            // The URI is HTML-encoded because the error label renders its text as
                            // markup.
                            control.SetError(string.Format("Can not open: {0}", SPEncode.HtmlEncode(UserData[varName][0])));
                        }
                    }
                }

                // Tells the provider which fields this consumer takes, looked up by name among
                // this class's properties.
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this);
                PropertyDescriptor propURI = properties.Find("TermNode.URI", false);
                PropertyDescriptor propLabel = properties.Find("TermNode.Label", false);
                PropertyDescriptor propGUID = properties.Find("TermNode.GUID", false);
                PropertyDescriptor propTermstore = properties.Find("TermNode.Termstore", false);
                PropertyDescriptorCollection consumerSchema = new PropertyDescriptorCollection(
                    new PropertyDescriptor[] { propURI, propLabel, propGUID, propTermstore});
                provider.SetConsumerSchema(consumerSchema);
            }
        }

        /// <summary>
        /// Copies each provider entry into _userValues, casting key and value to string and
        /// wrapping the value in a one-element read-only collection.
        /// </summary>
        void paramCallback(IDictionary parametersData)
        {
            // Enumerate through dictionary.
            foreach (DictionaryEntry de in parametersData)
            {
                List<String> l = new List<String>();
                l.Add((String)de.Value);
                this._userValues.Add((String)de.Key, new ReadOnlyCollection<String>(l));
            }
        }

        /// <summary>
        /// Returns the standard custom-property and web part tool parts, followed by ICD10ToolPart,
        /// which edits TreeViewVariable.
        /// </summary>
        public override ToolPart[] GetToolParts()
        {
            ToolPart[] toolParts = new ToolPart[3];
            WebPartToolPart wpToolPart = new WebPartToolPart();
            CustomPropertyToolPart customPropToolPart = new CustomPropertyToolPart();

            toolParts[0] = customPropToolPart;
            toolParts[1] = wpToolPart;
            toolParts[2] = new ICD10ToolPart();
            return toolParts;
        }



        /// <summary>
        /// Provider schema: SelectedURI is the only field this part offers.
        /// </summary>
        public PropertyDescriptorCollection Schema
        {
            get
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this);
                PropertyDescriptor propURI = properties.Find("SelectedURI", false);
                return new PropertyDescriptorCollection(new PropertyDescriptor[] { propURI });
            }
        }

        public void SetConsumerSchema(PropertyDescriptorCollection schema)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this);
            PropertyDescriptor propURI = properties.Find("SelectedURI", false);
            schema.Add(propURI);
        }

        /// <summary>
        /// Called by the Connection framework.
        /// </summary>
        /// <param name="callback">returns an IDictionary containing attribute->value pairs. The IDictionary must be mutable (i.e., the function must return a Hashtable object, not a primitive value).
        ///</param>
        public void GetParametersData(ParametersCallback callback)
        {
            IDictionary data = new Dictionary<string, string>();
            // With the default prefix "TermNode" the key is "TermNode.URI"; a null prefix falls
            // back to the same key.
            data.Add(TreeViewVariable == null ? "TermNode.URI" : TreeViewVariable + ".URI", this.SelectedURI);
            callback(data);
        }
    }
}
