// Stand-in for the web part side of SharePoint 2010 (Microsoft.SharePoint.WebPartPages) and for the
// System.Web.UI.WebControls.WebParts types that Mono's System.Web lacks at run time: only what the project calls,
// and the host's part of it: the manager hands each connection on, the tool pane shows a part's tool parts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SPWebPart = Microsoft.SharePoint.WebPartPages.WebPart;

namespace System.Web.UI.WebControls.WebParts
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ConnectionProviderAttribute : Attribute
    {
        public ConnectionProviderAttribute(string displayName, string id) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ConnectionConsumerAttribute : Attribute
    {
        public ConnectionConsumerAttribute(string displayName, string id) { }
    }

    public class WebPartConnection
    {
        public string ProviderID { get; set; }
        public string ConsumerID { get; set; }
    }

    public class WebPartConnectionCollection : List<WebPartConnection> { }

    // Knows the page's parts and its connections, declared in the page: <Connections><x:WebPartConnection .../>.
    [ParseChildren(true), PersistChildren(false)]
    public class WebPartManager : Control
    {
        readonly WebPartConnectionCollection connections = new WebPartConnectionCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public WebPartConnectionCollection Connections { get { return connections; } }

        public List<SPWebPart> WebParts
        {
            get
            {
                List<SPWebPart> parts = new List<SPWebPart>();
                Collect(Page, parts);
                return parts;
            }
        }

        public static WebPartManager GetCurrentWebPartManager(Page page)
        {
            return (WebPartManager)page.Items[typeof(WebPartManager)];
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.Items[typeof(WebPartManager)] = this;
            Page.LoadComplete += HandOnConnections;
        }

        // Once the parts have loaded (and made their child controls in Init), each provider's [ConnectionProvider]
        // method hands its result to the consumer's [ConnectionConsumer] method, in the order declared.
        void HandOnConnections(object sender, EventArgs e)
        {
            List<SPWebPart> parts = WebParts;
            foreach (WebPartConnection connection in connections)
            {
                SPWebPart provider = parts.Single(x => x.ID == connection.ProviderID);
                SPWebPart consumer = parts.Single(x => x.ID == connection.ConsumerID);
                object data = Marked(provider, typeof(ConnectionProviderAttribute)).Invoke(provider, null);
                Marked(consumer, typeof(ConnectionConsumerAttribute)).Invoke(consumer, new object[] { data });
            }
        }

        static MethodInfo Marked(SPWebPart part, Type attribute)
        {
            return part.GetType().GetMethods().Single(x => x.IsDefined(attribute, true));
        }

        static void Collect(Control parent, List<SPWebPart> parts)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is SPWebPart) parts.Add((SPWebPart)control);
                else Collect(control, parts);
            }
        }
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    public class SPWebPartManager : System.Web.UI.WebControls.WebParts.WebPartManager { }

    // Mono's own WebPart keeps its children apart from the page and leaves members unimplemented: not its base.
    public class WebPart : Control, INamingContainer
    {
        public virtual ToolPart[] GetToolParts() { return new ToolPart[0]; }

        // Child controls exist from Init on, so that posted values reach them before Load.
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }
    }

    public class ToolPart : Control
    {
        public string Title { get; set; }
        public ToolPane ParentToolPane { get; set; }

        public virtual void ApplyChanges() { }
        public virtual void SyncChanges() { }
        public virtual void CancelChanges() { }
        protected virtual void RenderToolPart(HtmlTextWriter output) { }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<fieldset><legend>" + HttpUtility.HtmlEncode(Title) + "</legend>");
            RenderToolPart(writer);
            writer.Write("</fieldset>");
        }
    }

    public class WebPartToolPart : ToolPart { }

    public class CustomPropertyToolPart : ToolPart { }

    // Shows the tool parts of the part named by SelectedWebPartID, and an Apply button that applies them.
    public class ToolPane : Control
    {
        public string SelectedWebPartID { get; set; }

        public WebPart SelectedWebPart { get { return (WebPart)Page.FindControl(SelectedWebPartID); } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            ToolPart[] toolParts = SelectedWebPart.GetToolParts();
            foreach (ToolPart toolPart in toolParts)
            {
                toolPart.ParentToolPane = this;
                Controls.Add(toolPart);
            }
            Button apply = new Button();
            apply.ID = "Apply";
            apply.Text = "Apply";
            apply.Click += delegate
            {
                foreach (ToolPart toolPart in toolParts) toolPart.ApplyChanges();
            };
            Controls.Add(apply);
        }
    }
}
