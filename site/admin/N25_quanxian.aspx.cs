/*
 * On first load it shows outstr.tt in l2, calls quanxian.start_index1 and fills the Tea list
 * through dlist_teacher. Button1 passes the selected Tea value and the page to
 * N25_QuanXian.save_qx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SqlDBOperate;
using Cyvinia;

public partial class admin_N25_quanxian : System.Web.UI.Page
{
    Cyvinia.N25_QuanXian qx = new Cyvinia.N25_QuanXian();
    quanxian ff = new quanxian();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            l2.Text=outstr.tt.ToString();

            quanxian.start_index1();

            GetUser getuser = new GetUser();

            ff.dlist_teacher(Tea);
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        qx.save_qx(Tea.SelectedValue, Page);
    }
}
