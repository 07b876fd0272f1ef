// Stand-in for Wuqi.Webdiyer.AspNetPager (not served by any registry): the members the site
// calls. Renders links to the first, previous, numbered, next and last pages; a click posts back
// and raises PageChanged with CurrentPageIndex (1-based) already set to the chosen page.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int CurrentPageIndex
        {
            get { object v = ViewState["CurrentPageIndex"]; return v == null ? 1 : (int)v; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int PageSize
        {
            get { object v = ViewState["PageSize"]; return v == null ? 10 : (int)v; }
            set { ViewState["PageSize"] = value; }
        }

        public int RecordCount
        {
            get { object v = ViewState["RecordCount"]; return v == null ? 0 : (int)v; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageCount
        {
            get { return PageSize > 0 ? Math.Max(1, (RecordCount + PageSize - 1) / PageSize) : 1; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = Math.Max(1, Math.Min(PageCount, int.Parse(eventArgument)));
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        /// <summary>
        /// Links render here even for a single page. The real AspNetPager hides itself then unless
        /// AlwaysShow is set.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            int current = Math.Min(CurrentPageIndex, PageCount);
            RenderLink(writer, "首页", 1, current > 1);
            RenderLink(writer, "上一页", current - 1, current > 1);
            for (int i = 1; i <= PageCount; i++)
            {
                RenderLink(writer, i.ToString(), i, i != current);
            }
            RenderLink(writer, "下一页", current + 1, current < PageCount);
            RenderLink(writer, "尾页", PageCount, current < PageCount);
        }

        private void RenderLink(HtmlTextWriter writer, string text, int page, bool enabled)
        {
            if (enabled)
            {
                string argument = page.ToString();
                Page.ClientScript.RegisterForEventValidation(UniqueID, argument);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            }
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
            writer.Write("&nbsp;");
        }
    }
}
