// Stand-in for SharePoint 2010's managed metadata (Microsoft.SharePoint.Taxonomy): the term stores and their
// terms are read from the data file terms.txt beside this file, built into the assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.SharePoint.Taxonomy
{
    public class TaxonomySession
    {
        static readonly List<TermStore> termStores = Read();

        /// <summary>
        /// The site is ignored: the real session reaches the term stores connected to the site's
        /// web application, while this one always returns the same stores read from terms.txt.
        /// </summary>
        public TaxonomySession(SPSite site) { }

        public List<TermStore> TermStores { get { return termStores; } }

        // Lines "store|id|name" and, for the store above, "term|id|name|parent id|uri"; empty fields are none.
        static List<TermStore> Read()
        {
            List<TermStore> stores = new List<TermStore>();
            using (StreamReader reader = new StreamReader(typeof(TaxonomySession).Assembly.GetManifestResourceStream("terms.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split('|');
                    if (f[0] == "store")
                    {
                        stores.Add(new TermStore { Id = new Guid(f[1]), Name = f[2] });
                    }
                    else if (f[0] == "term")
                    {
                        TermStore store = stores.Last();
                        Term term = new Term { Id = new Guid(f[1]), Name = f[2] };
                        if (f[3] != "") term.Parent = store.Terms.Single(x => x.Id == new Guid(f[3]));
                        if (f[4] != "") term.CustomProperties["uri"] = f[4];
                        store.Terms.Add(term);
                    }
                }
            }
            return stores;
        }
    }

    public class TermStore
    {
        internal readonly List<Term> Terms = new List<Term>();
        public Guid Id { get; internal set; }
        public string Name { get; internal set; }

        public TermCollection GetTermsWithCustomProperty(string customPropertyName, string customPropertyValue, bool trimUnavailable)
        {
            TermCollection terms = new TermCollection();
            // trimUnavailable is ignored, so terms that SharePoint could trim as unavailable for
            // tagging are still returned.
            terms.AddRange(Terms.Where(x => x.CustomProperties.ContainsKey(customPropertyName)
                && x.CustomProperties[customPropertyName] == customPropertyValue));
            return terms;
        }
    }

    public class TermCollection : List<Term> { }

    public class Term
    {
        readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();
        public Guid Id { get; internal set; }
        public string Name { get; internal set; }
        public Term Parent { get; internal set; }
        public IDictionary<string, string> CustomProperties { get { return customProperties; } }
    }
}
