<%@ WebHandler Language="C#" Class="menu" %>
// Serves the menu and the rights tree to the pages' scripts: act=nav gives the signed-in user's
// menu groups (N25_QuanXian.load_man_nav), act=qx their screens as JSON (load_qx), act=tree the
// rights tree of the teacher teaid (get_quanxian) for admin/N25_quanxian.aspx.
using System.Web;

public class menu : IHttpHandler
{
    public void ProcessRequest(HttpContext context)
    {
        HttpCookie user = context.Request.Cookies["UserId"];
        if (!Cyvinia.GetUser.Signed(context.Request))
        {
            context.Response.StatusCode = 403;
            return;
        }
        Cyvinia.N25_QuanXian qx = new Cyvinia.N25_QuanXian();
        string act = context.Request.QueryString["act"];
        context.Response.ContentType = "text/html";
        if (act == "nav")
        {
            context.Response.Write(qx.load_man_nav(user.Value));
        }
        else if (act == "qx")
        {
            context.Response.ContentType = "application/json";
            context.Response.Write(qx.load_qx(user.Value));
        }
        else if (act == "tree")
        {
            context.Response.Write(qx.get_quanxian(context.Request.QueryString["teaid"] ?? "00"));
        }
    }

    public bool IsReusable
    {
        get { return false; }
    }
}
