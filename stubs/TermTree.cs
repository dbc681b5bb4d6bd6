// Stand-in for the term tree web part that the ICD10 part is connected to (another product's part, not in this
// project): lists the stand-in's terms as links, provides the chosen one (?term=<id>) as TermNode.URI, .Label,
// .GUID and .Termstore (null values while none is chosen), and shows what it receives as a consumer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Taxonomy;

namespace Stubs
{
    /// <summary>
    /// Serves both ends of a connection. GetProvider returns the part itself, and GetParametersData
    /// hands its callback a Hashtable for the term whose Id string equals ?term, taken from a fresh
    /// TaxonomySession. SetProvider keeps any dictionary its provider calls back with, for Render
    /// to list after the links.
    /// </summary>
    public class TermTree : Microsoft.SharePoint.WebPartPages.WebPart, IWebPartParameters
    {
        IDictionary received;

        [ConnectionProvider("Term", "term_provider")]
        public IWebPartParameters GetProvider() { return this; }

        [ConnectionConsumer("Term", "term_consumer")]
        public void SetProvider(IWebPartParameters provider)
        {
            provider.GetParametersData(delegate(IDictionary data) { received = data; });
        }

        public void GetParametersData(ParametersCallback callback)
        {
            string id = Page.Request.QueryString["term"];
            TermStore store = Stores.FirstOrDefault(s => s.Terms.Any(t => t.Id.ToString() == id));
            Term term = store == null ? null : store.Terms.Single(t => t.Id.ToString() == id);
            Hashtable data = new Hashtable();
            data["TermNode.URI"] = term != null && term.CustomProperties.ContainsKey("uri") ? term.CustomProperties["uri"] : null;
            data["TermNode.Label"] = term == null ? null : term.Name;
            data["TermNode.GUID"] = term == null ? null : term.Id.ToString();
            data["TermNode.Termstore"] = store == null ? null : store.Id.ToString();
            callback(data);
        }

        public PropertyDescriptorCollection Schema { get { return PropertyDescriptorCollection.Empty; } }

        public void SetConsumerSchema(PropertyDescriptorCollection schema) { }

        static List<TermStore> Stores { get { return new TaxonomySession(SPContext.Current.Site).TermStores; } }

        protected override void Render(HtmlTextWriter writer)
        {
            foreach (TermStore store in Stores)
            {
                writer.Write("<h4>" + HttpUtility.HtmlEncode(store.Name) + "</h4><ul>");
                foreach (Term term in store.Terms)
                    writer.Write("<li><a href=\"?term=" + term.Id + "\">" + HttpUtility.HtmlEncode(term.Name) + "</a></li>");
                writer.Write("</ul>");
            }
            if (received == null) return;
            writer.Write("<dl class=\"received\">");
            foreach (DictionaryEntry entry in received)
                writer.Write("<dt>" + HttpUtility.HtmlEncode(entry.Key) + "</dt><dd>" + HttpUtility.HtmlEncode(entry.Value) + "</dd>");
            writer.Write("</dl>");
        }
    }
}
