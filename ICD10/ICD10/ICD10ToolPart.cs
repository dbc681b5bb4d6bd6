/*
 * Tool pane section that edits the web part's TreeViewVariable through one text box. At Init the
 * box's form name is built from the tool part's UniqueID. RenderToolPart writes the box under that
 * name with the current value HTML-encoded, and ApplyChanges reads the posted value under the same
 * name back into the selected ICD10 part.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Utilities;

namespace ICD10.ICD10
{
    public class ICD10ToolPart : ToolPart
    {
        private string mVariableFieldName;

        public ICD10ToolPart()
        {
            this.Title = "ICD10 Webpart settings";
            Init += ICD10ToolPart_Init;
        }

        void ICD10ToolPart_Init(object sender, EventArgs e)
        {
            mVariableFieldName = this.UniqueID + "variable";
        }

        public override void ApplyChanges()
        {
            ICD10 part = (ICD10)base.ParentToolPane.SelectedWebPart;
            // An empty box stores an empty string; a field absent from the post stores null.
            part.TreeViewVariable = Page.Request.Form[mVariableFieldName];
        }

        public override void SyncChanges()
        { }

        public override void CancelChanges()
        { }

        protected override void RenderToolPart(HtmlTextWriter output)
        {
            ICD10 part = (ICD10)base.ParentToolPane.SelectedWebPart;
            output.Write("<div style=\"margin-top: 10px;\">");
            output.Write("Variable name" + "<input type='text' name=\"" + mVariableFieldName + "\" id='grasp_treeviewdetails_webpart_filter_variable_name' value=\"" + SPEncode.HtmlEncode(part.TreeViewVariable) + "\" style=\"width: 100%\"/>");            output.Write("</div>");
        }
    }
}
