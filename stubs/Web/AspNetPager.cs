// Stand-in for Wuqi.Webdiyer.AspNetPager (Webdiyer's pager control, its old API), outside code
// that is not served here: a server control that shows its info text and links to the pages,
// which post back and raise PageChanged with the page chosen. Pages are numbered from 1.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

    public class PageChangedEventArgs : EventArgs
    {
        public PageChangedEventArgs(int newPageIndex) { NewPageIndex = newPageIndex; }
        public int NewPageIndex { get; private set; }
    }

    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event PageChangedEventHandler PageChanged;

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { return ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"]; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int RecordCount
        {
            get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageCount
        {
            get { return PageSize <= 0 ? 0 : (RecordCount + PageSize - 1) / PageSize; }
        }

        public string CustomInfoText
        {
            get { return (string)ViewState["CustomInfoText"]; }
            set { ViewState["CustomInfoText"] = value; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (PageChanged != null)
                PageChanged(this, new PageChangedEventArgs(int.Parse(eventArgument)));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\">");
            if (CustomInfoText != null)
                writer.Write("<span>" + CustomInfoText + "</span> ");
            Link(writer, "首页", 1);
            Link(writer, "上一页", CurrentPageIndex - 1);
            for (int i = 1; i <= PageCount; i++)
                Link(writer, i.ToString(), i);
            Link(writer, "下一页", CurrentPageIndex + 1);
            Link(writer, "尾页", PageCount);
            writer.Write("</div>");
        }

        void Link(HtmlTextWriter writer, string text, int page)
        {
            if (page < 1 || page > PageCount || page == CurrentPageIndex)
                writer.Write("<span>" + text + "</span> ");
            else
                writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString(), true).Replace("'", "&#39;") + "\">" + text + "</a> ");
        }
    }
}
