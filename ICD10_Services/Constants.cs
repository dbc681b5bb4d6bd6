/*
 * Holds constant string keys, each joining a prefix to one of four suffixes.
 */
namespace ICD10_Services
{
    public class Constants
    {
        public const string URI_SUFFIX = ".URI";
        public const string LABEL_SUFFIX = ".Label";
        public const string GUID_SUFFIX = ".GUID";
        public const string TERMSTORE_SUFFIX = ".Termstore";

        /// <summary>
        /// Each key is the prefix plus a suffix, so TERM_NODE_URI is "TermNode.URI".
        /// </summary>
        public const string TERM_NODE_URI = "TermNode" + URI_SUFFIX;
        public const string TERM_NODE_LABEL = "TermNode" + LABEL_SUFFIX;
        public const string TERM_NODE_GUID = "TermNode" + GUID_SUFFIX;
        public const string TERM_NODE_TERMSTORE = "TermNode" + TERMSTORE_SUFFIX;
    }
}
