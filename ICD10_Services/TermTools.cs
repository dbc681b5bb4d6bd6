/*
 * Finds the parent of a taxonomy term by matching the term's custom property uri, and returns the
 * parent's uri property. It returns null when the input is empty, nothing matches, the term has no
 * parent, or the parent lacks that property.
 */
using System;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Taxonomy;

namespace ICD10_Services {
    public class TermTools {
        public const string CUSTOM_PROPERTY_URI = "uri";

        public static String getParentUri(String termStoreId, String termUri) {
            if (termUri == "") return null;
            TaxonomySession session = new TaxonomySession(SPContext.Current.Site);
            // An unknown term store id falls back to the first store in the session.
            TermStore termStore = session.TermStores.FirstOrDefault(x => x.Id.ToString().Equals(termStoreId));
            if (termStore == null) {
                termStore = session.TermStores[0];
            }
            TermCollection termCollection = termStore.GetTermsWithCustomProperty(CUSTOM_PROPERTY_URI, termUri, false);
            if (termCollection.Count == 0) {
                return null;
            } else if (termCollection[0].Parent == null) {
                return null;
            } else if (termCollection[0].Parent.CustomProperties.ContainsKey(CUSTOM_PROPERTY_URI)) {
                return termCollection[0].Parent.CustomProperties[CUSTOM_PROPERTY_URI];
            } else {
                return null;
            }
        }
    }
}
