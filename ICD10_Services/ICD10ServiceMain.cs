/*
 * Builds the HTML for one content page: a navigation bar of buttons followed by the page text,
 * read from a zip archive under the SharePoint setup path. An up button is added only when the
 * term store gives the term a parent uri.
 */
using System;
namespace ICD10_Services {
    public class ICD10ServiceMain {
        public static String readHTMLContent(String termStoreId, string file, String uri) {
            string icd10filepath = Microsoft.SharePoint.Utilities.SPUtility.GetGenericSetupPath("TEMPLATE\\FEATURES\\ICD10_ICD10\\ICD10Content\\ICD_10.ZIP");
            String buttons = "";
            buttons += "<a title=\"Home\"><div class=\"icd10_home_button\"></div></a>";
            buttons += "<a title=\"Zurück\"><div class=\"icd10_backward_button\"></div></a>";
            buttons += "<a title=\"Vorwärts\"><div class=\"icd10_forward_button\"></div></a>";

            String parentUri = TermTools.getParentUri(termStoreId, uri);
            if (parentUri != null) {
                String parentURL = new Uri(parentUri).Fragment;
                // Drops the leading # and files the page under its first character, so a fragment
                // of #A00 becomes A/A00.html.
                parentURL = parentURL.Substring(1, 1) + "/" + parentURL.Substring(1) + ".html";
                
                buttons += String.Format("<a title=\"Nach oben\"><div class=\"icd10_up_button\" href=\"{0}\"></div></a>", parentURL);
            }


            String result = ICD10ContentReader.readFromICD10Content(icd10filepath, file);

            return String.Format("<div class=\"htmlcontent\"><div class=\"icd10_navigationBar\">{0}</div>{1}</div>", 
                buttons, result);
        }
    }
}
