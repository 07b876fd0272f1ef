/*
 * Lists class records joined with their grade names in a paged GridView of 20 rows per page, and
 * lets the user add, edit or delete rows chosen by checkbox. The first request binds the grid in
 * Page_Load. After that, the pager and delete handlers call bind again. The pager handler copies
 * the current page number into the page_indexpage label, which bind reads back when it restores
 * the pager. Edit requires exactly one checked row and passes its ClaId to the modify page in the
 * query string. Delete builds one DELETE statement for each checked row and runs them together in
 * one ExecuteSql call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SqlDBOperate;
using System.Collections.Generic;

public partial class _N25_Basicl_Class : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected Label lblList;
    protected Button btnAdd;
    protected Button btnModify;
    protected Button btnDelete;
    protected HtmlGenericControl chkpanel;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager PagerButtom;
    protected Panel Panel1;
    protected HiddenField IsEdit;
    protected HiddenField modify;
    protected UpdatePanel UpdatePanel1;
    protected TextBox grade_text;
    protected UpdatePanel UpdatePanel2;
    protected Button Button1;
    protected Button Button2;
    protected HtmlForm form1;
    protected Label lb_pageid;
    protected Label recordcount;
    protected Label page_indexpage;
    protected Label page_count;

    private static int pagesize;
    private static int pagecount;
    private int pageIndex;
    private int k;
    private int recordnum;

    //数据库操作对象实例化
    SqlServer db = new SqlServer("connStr[N25175_School]");
    int kk = 1;
    /// <summary>
    /// The grid reset and the RowDataBound subscription run on every request, including postbacks,
    /// because event subscriptions are not kept between requests. Data is bound here only on the
    /// first request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        GridviewControl.ResetGridView(GridView1);
        GridView1.RowDataBound += GridView1_RowDataBound;

        if (!IsPostBack)
        {
            bind();
        }
    }
    /// <summary>
    /// Gives each data row mouse and click script handlers with a running number. kk starts at 1
    /// for each page instance, so the first data row gets 2 and the second gets 3. No handlers are
    /// added when recordcount reads "0", which bind sets before it binds the grid.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (recordcount.Text != "0")
            {
                kk++;
                e.Row.Attributes.Add("onmouseover", "l_in(this," + kk + ")");
                e.Row.Attributes.Add("onmouseout", "l_out(this," + kk + ")");
                e.Row.Attributes.Add("onclick", "l_in(this," + kk + ")");
            }
        }
    }
    /// <summary>
    /// 分页、排序、数据绑定
    /// </summary>
    protected void bind()
    {
        pagesize = 20;
        FastPaging paging = new FastPaging();
        string sColWhere;
        sColWhere = "";

        string sqlselect = "select count(ClaId) as TopicID  from N25_Basic_Class " + sColWhere;

        recordnum = int.Parse(paging.GetrecordCount(sqlselect));
        recordcount.Text = recordnum.ToString();
        if (recordnum == 0)
        {
            page_count.Text = "1";
            Panel1.Visible = false;

        }
        else
        {
            Panel1.Visible = true;
        }
        // sColWhere is always empty here, so this step is skipped. When it runs, it drops the
        // first six characters before the filter is handed to Paging.
        if (sColWhere != "")
        {
            sColWhere = sColWhere.Substring(6);

        }
        string strSql = FastPaging.Paging(pagesize, PagerButtom.CurrentPageIndex - 1, recordnum, "N25_Basic_Class left join N25_Basic_Grade on GraId=ClaGraId", "*,GraName+ClaName as kk", "ClaId", true, sColWhere);

        DataSet ds = new DataSet();
        ds = SqlHelper.ExecuteDataset(SqlHelper.Getconnstr(), CommandType.Text, strSql);
        // With no records, the empty table goes through GridviewControl.GridViewDataBind, and the
        // pager is left unchanged.
        if (recordnum == 0)
        {
            GridviewControl.GridViewDataBind(GridView1, ds.Tables[0]);
        }
        else
        {
            GridView1.DataSource = ds;
            GridView1.DataBind();
            PagerButtom.RecordCount = recordnum;
            PagerButtom.PageSize = pagesize;
            // The page index comes from the label that Pager_PageChanged writes, so the pager
            // keeps its position across rebinds.
            PagerButtom.CurrentPageIndex = int.Parse(page_indexpage.Text);
        }
    }

    //新增
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("N25_Basicl_Class_Add.aspx");
    }

    //修改
    protected void btnModify_Click(object sender, EventArgs e)
    {
        int chk_state = 0, chk_num = 0;
        IsEdit.Value = "1";
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hfId = (HiddenField)GridView1.Rows[i].FindControl("ClaId");
            // Rows that lack either the checkbox or the hidden ClaId field are skipped.
            if ((chk != null) && (hfId != null))
            {
                if (chk.Checked)
                {
                    modify.Value = hfId.Value;
                    chk_state = 1;
                    chk_num++;
                    if (chk_num > 1)
                    {
                        chk_state = 2;
                        FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请不要多选','提示')");
                        bind();
                        break;
                    }
                }

            }
        }
        if (chk_state == 0)
        {
            FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('请选择修改项目','提示')");
        }
        else if (chk_state == 1)
        {
            Response.Redirect("N25_Basicl_Class_Modify.aspx?id=" + modify.Value);
        }

    }
    //删除
    protected void LinkButton6_Click(object sender, EventArgs e)
    {

        string msg;
        int chk_state = 0, chk_num = 0;

        List<string> lb = new List<string>();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hfId = (HiddenField)GridView1.Rows[i].FindControl("ClaId");
            if ((chk != null) && (hfId != null))
            {
                if (chk.Checked)
                {

                    msg = hfId.Value.ToString().Replace("'", "''");
                    lb.Add("delete from N25_Basic_Class where ClaId='" + msg + "'");
                    chk_state = 1;
                    chk_num++;
                }
            }
        }
        if (chk_state == 0)
        {
            FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请先选择要删除的序号','提示')");
        }
        else if (chk_state == 1)
        {
            bool ret = true;
            try
            {


                ret = db.ExecuteSql(lb);
            }
            catch (Exception)
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误','提示')");
                return;
            }
            if (ret == true)
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "message('共有" + chk_num + "条记录被删除!',0)");
                // Clears any edit row before rebinding, so the refreshed grid is not left in edit
                // mode.
                GridView1.EditIndex = -1;
                bind();
            }
            else
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('记录删除失败','提示')");
            }

        }
    }
    //分页
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();
        bind();
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
    }

    protected void LinkButton2_Click(object sender, EventArgs e)
    {

    }
}
