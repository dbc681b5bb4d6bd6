// Stand-in for SharePoint 2010 (Microsoft.SharePoint), which can't be had here: only the members that the
// project calls. The example host (stubs/host.sh) plays the rest of SharePoint's part.
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        static readonly SPContext current = new SPContext();
        public static SPContext Current { get { return current; } }

        readonly SPSite site = new SPSite();
        public SPSite Site { get { return site; } }
    }

    public class SPSite
    {
        // The site's address is the one the request came to.
        public string Url { get { return HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority); } }
    }
}

namespace Microsoft.SharePoint.Utilities
{
    public class SPEncode
    {
        public static string HtmlEncode(string text) { return HttpUtility.HtmlEncode(text); }
    }

    public class SPUtility
    {
        // A path below the SharePoint root folder: the setting SHAREPOINT_ROOT, else the application's folder.
        public static string GetGenericSetupPath(string path)
        {
            string root = Environment.GetEnvironmentVariable("SHAREPOINT_ROOT") ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(root, path.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    public class LayoutsPageBase : Page { }

    public class CssRegistration
    {
        // Puts a stylesheet link into the head of the page being served.
        public static void Register(string url)
        {
            HtmlLink link = new HtmlLink();
            link.Href = url;
            link.Attributes["rel"] = "stylesheet";
            ((Page)HttpContext.Current.Handler).Header.Controls.Add(link);
        }
    }
}
