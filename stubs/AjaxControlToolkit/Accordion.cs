// Stand-in for AjaxControlToolkit's Accordion (the toolkit is not served for this framework here):
// the members the site's code calls. Each pane renders its header and content one after the
// other; the selected pane's content shows, the others are hidden until their header is clicked.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class AccordionPane : WebControl
    {
        public Panel HeaderContainer = new Panel();
        public Panel ContentContainer = new Panel();
        public string HeaderCssClass { get; set; }
        public string ContentCssClass { get; set; }

        protected override void CreateChildControls()
        {
            Controls.Add(HeaderContainer);
            Controls.Add(ContentContainer);
        }
    }

    public class Accordion : Control
    {
        public readonly List<AccordionPane> Panes = new List<AccordionPane>();
        public int SelectedIndex { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            for (int i = 0; i < Panes.Count; i++)
            {
                AccordionPane pane = Panes[i];
                pane.HeaderContainer.CssClass = pane.HeaderCssClass;
                pane.ContentContainer.CssClass = pane.ContentCssClass;
                pane.ContentContainer.ID = ClientID + "_c" + i;
                pane.ContentContainer.Style["display"] = i == SelectedIndex ? "" : "none";
                pane.HeaderContainer.Attributes["onclick"] = "var c=document.getElementById('" + pane.ContentContainer.ID + "');c.style.display=c.style.display=='none'?'':'none';";
                pane.HeaderContainer.RenderControl(writer);
                pane.ContentContainer.RenderControl(writer);
            }
        }
    }
}
