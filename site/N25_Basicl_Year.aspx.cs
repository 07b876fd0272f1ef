/*
 * Lists, adds, edits and deletes rows of the N25_Basic_Year table in a grid paged 20 rows at a
 * time. Each data change ends by calling bind, which counts the rows, clamps the requested page
 * held in page_indexpage, fetches that page and updates both GridView1 and PagerButtom. The add
 * and modify buttons open a client-side dialog through scripts, and LinkButton1_Click then inserts
 * or updates depending on IsEdit. The row being edited travels between requests in the modify
 * hidden field, which btnModify_Click sets.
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
using Wuqi.Webdiyer;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using Cyvinia;

public partial class _N25_Basicl_Year : System.Web.UI.Page
{
    /// <summary>
    /// Used only for the insert, update and delete batches; reads go through SqlHelper's connection
    /// string instead.
    /// </summary>
    private SqlServer db = new SqlServer("connStr[N25175_School]");

    protected void Page_Load(object sender, EventArgs e)
    {
        GridviewControl.ResetGridView(GridView1);
        // Attached on every request, postbacks included, because handlers added in code do not
        // carry over between requests; the bind calls made from button handlers therefore still
        // decorate their rows.
        GridView1.RowDataBound += new GridViewRowEventHandler(GridView1_RowDataBound);
        if (!IsPostBack)
        {
            quanxian.start_index1();
            bind();
        }
    }
    /// <summary>
    /// The page object is created anew for each request, so numbering restarts there: the first
    /// data row gets 2, the next 3, and so on.
    /// </summary>
    private int kk = 1;
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // recordcount is set by bind before it binds the grid, so an empty table gets no hover or
        // click attributes.
        if (e.Row.RowType == DataControlRowType.DataRow && recordcount.Text != "0")
        {
            kk++;
            e.Row.Attributes.Add("onmouseover", "l_in(this," + kk + ")");
            e.Row.Attributes.Add("onmouseout", "l_out(this," + kk + ")");
            e.Row.Attributes.Add("onclick", "l_in(this," + kk + ")");
        }
    }

    protected void bind()
    {
        // pagesize and pagecount are static and so shared by all requests; each bind sets them
        // before reading them.
        pagesize = 20;   /*指定每页显示的数据条数*/
        FastPaging fpage = new FastPaging();
        // This string is appended straight after the table name in the count query, but Paging
        // gets it without its first six characters; while it is empty, neither query is filtered.
        string strSql = "";
        string strCountSql = "select count(YeaId) as TopicID  from N25_Basic_Year " + strSql;
        recordnum = int.Parse(fpage.GetrecordCount(strCountSql));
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

        // Rounds up, for example 45 records give 45 / 20 + 1 = 3 pages and 40 give 2; with 0
        // records pagecount is 0, which replaces the "1" written above.
        if (recordnum % pagesize == 0)
        {
            pagecount = recordnum / pagesize;
        }
        else
        {
            pagecount = recordnum / pagesize + 1;
        }

        page_count.Text = Convert.ToString(pagecount);

        // int.Parse throws if page_indexpage is not numeric. After deletes shrink the table, a
        // requested page 3 with only 2 pages becomes 2.
        if (int.Parse(page_indexpage.Text) > pagecount)
        {
            page_indexpage.Text = pagecount.ToString();
        }
        // With no records the step above sets the page to "0", and this raises it back to "1", so
        // pageIndex is never negative.
        if (int.Parse(page_indexpage.Text) < 1)
        {
            page_indexpage.Text = "1";
        }

        // Paging takes a zero-based index, while page_indexpage and PagerButtom.CurrentPageIndex
        // are one-based.
        pageIndex = int.Parse(page_indexpage.Text) - 1;
        lb_pageid.Text = pageIndex.ToString();


        if (strSql != "")
        {
            strSql = strSql.Substring(6);
        }
        string strSqlList = FastPaging.Paging(pagesize, pageIndex, recordnum, "N25_Basic_Year", "*", "YeaId", true, strSql);
        DataSet ds = new DataSet();
        ds = SqlHelper.ExecuteDataset(SqlHelper.Getconnstr(), CommandType.Text, strSqlList);
 
        if (recordnum == 0)
        {

            // The empty case skips the pager updates, so PagerButtom keeps its earlier values
            // while Panel1 is hidden.
            GridviewControl.GridViewDataBind(GridView1, ds.Tables[0]);
        }
        else
        {
            GridView1.DataSource = ds;
            GridView1.DataBind();
            PagerButtom.RecordCount = recordnum;
            PagerButtom.PageSize = pagesize;
            PagerButtom.CurrentPageIndex = int.Parse(page_indexpage.Text);
        }
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        Year_text.Text = "";
        // "0" makes the later save insert a new row.
        IsEdit.Value = "0";
        FastPaging.ExeScript(Page, UpdatePanel2, "$('#div_win').dialog('open');");
    }
    protected void btnModify_Click(object sender, EventArgs e)
    {

        int panduan = 0;
        int chknum = 0;
        // Set before the selection is checked, so a later save takes the update branch even after
        // a failed selection.
        IsEdit.Value = "1";

            /*选择一条记录 取得要修改的信息*/
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
                HiddenField llb = (HiddenField)GridView1.Rows[i].FindControl("YeaId");
                if (cb != null && llb != null && cb.Checked)
                {
                    modify.Value = llb.Value;
                    // Fills the dialog with the rendered text of the row's second cell.
                    Year_text.Text = GridView1.Rows[i].Cells[1].Text;
                    panduan = 1;
                    chknum++;
                    // On the second checked row the loop alerts and stops; modify then still holds
                    // the first checked row's id. bind rebinds the grid.
                    if (chknum > 1)
                    {
                        panduan = 2;
                        FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('请不要多选','提示')");
                        bind();
                        break;
                    }
                }
            }
            if (panduan == 0)
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('请选择修改项目','提示')");
            }

            else if (panduan == 1)
            {
                // Opens the dialog and clears every checkbox on the client side.
                FastPaging.ExeScript(Page, UpdatePanel1, "$('#div_win').dialog('open');  $(':checkbox').attr('checked', '');");

            }




    }
    protected void LinkButton6_Click(object sender, EventArgs e)
    {
        string what;
        int panduan = 0;
        int delete = 0;

        List<SqlServerPara> delSql = new List<SqlServerPara>();

        /*选择要删除的行 循环判断勾选状态 并加入删除字符串*/
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField llb = (HiddenField)GridView1.Rows[i].FindControl("YeaId");
            if (cb != null && llb != null && cb.Checked)
            {
                what = llb.Value.ToString();
                SqlServerPara delItem = new SqlServerPara();
                delItem.sql = "delete from N25_Basic_Year where YeaId=@YeaId";
                // Each checked row adds its own parameterized statement, so all the deletes go to
                // ExecuteSql in one call.
                delItem.para = new SqlParameter[1] { new SqlParameter("@YeaId", what) };
                delSql.Add(delItem);

                panduan = 1;
                delete++;
            }
        }

        if (panduan == 0)
        {

            FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('请先选择要删除的序号','提示')");
        }
        else if (panduan == 1)
        {
            // Starts true; if ExecuteSql throws, only the error alert is shown and the handler
            // returns.
            bool sql_true = true;
            try
            {
                sql_true = db.ExecuteSql(delSql);
 
            }
            catch (Exception)
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('系统错误','提示')");
                return;
            }
            if (sql_true == true)
            {
                // Reports the number of statements sent, then rebinds; bind's page clamping covers
                // a last page left empty.
                FastPaging.ExeScript(Page, UpdatePanel1, "message('共有" + delete + "条记录被删除!',0)");
                GridView1.EditIndex = -1;
                bind();
            }
            else
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('记录删除失败','提示')");
            }
        }
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // Copies the pager's one-based page into page_indexpage, the value bind reads.
        page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();
        bind();
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Any IsEdit value other than "1" inserts.
        if (IsEdit.Value != "1")
        {
            /*学年增加*/
            string showstr;

            showstr = "";
            // Only an empty box is rejected; text made of spaces passes.
            if (Year_text.Text == "")
            { showstr = showstr + "请输入学年信息！！<br>"; } 
            if (showstr == "")
            {
                // Looks for any existing row with the same YeaName before inserting.
                int rscount = CountRows("select count(*) from N25_Basic_Year  where YeaName=@YeaName",
                    new SqlParameter("@YeaName", Year_text.Text));

                if (rscount != 0)
                {
                    FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('学年信息已存在，请不要重复添加!!!','提示')");
                    return;
                }


                List<SqlServerPara> para = new List<SqlServerPara>();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into N25_Basic_Year(YeaName,YeaDate) values(");
                strSql.Append("@YeaName,@YeaDate)");
                SqlServerPara item = new SqlServerPara();

                SqlParameter[] sp = new SqlParameter[2] {
                new SqlParameter("@YeaName", Year_text.Text),
                new SqlParameter("@YeaDate", DateTime.Now.ToShortDateString())};
              
                item.sql = strSql.ToString();
                item.para = sp;
                para.Add(item);

                bool sql_true = db.ExecuteSql(para);

                // When ExecuteSql returns false, no message is shown and the dialog stays open.
                if (sql_true == true)
                {
                    FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('添加成功!!!','提示');$('#div_win').dialog('close');");
                    bind();
                }
              
            }
            else
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('" + showstr + "','提示')");
            }
        }
        else
        {
            /*学年信息修改*/
            string showstr;

            showstr = "";
            if (Year_text.Text == "")
            { showstr = showstr + "请输入学年信息！！<br>"; } 
            if (showstr == "")
            {

                // Leaves out the row being edited, so saving it with its own unchanged name does
                // not count as a duplicate.
                int rscount = CountRows("select count(*) from N25_Basic_Year  where YeaName=@YeaName and YeaId!=@YeaId",
                    new SqlParameter("@YeaName", Year_text.Text),
                    new SqlParameter("@YeaId", modify.Value));

                if (rscount != 0)
                {
                    FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('学年信息已存在，请不要重复添加!!!','提示')");
                    return;
                }


                List<SqlServerPara> para = new List<SqlServerPara>();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update  N25_Basic_Year set YeaName=@YeaName,YeaDate=@YeaDate   where YeaId=@YeaId ");
                SqlServerPara item = new SqlServerPara();

                // YeaDate is reset to today on every edit.
                SqlParameter[] sp = new SqlParameter[3] {
                        new SqlParameter("@YeaName", Year_text.Text),
                        new SqlParameter("@YeaDate", DateTime.Now.ToShortDateString()),
                        new SqlParameter("@YeaId",modify.Value)
                       };
                item.sql = strSql.ToString();
                item.para = sp;
                para.Add(item);

                bool sql_true = db.ExecuteSql(para);

                if (sql_true == true)
                {
                    FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('修改成功!!','提示');$('#div_win').dialog('close');");
                    bind();
                }
              
            }
            else
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('" + showstr + "','提示')");
            }
        }





    }


    protected void LinkButton2_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Opens a separate connection for each call and returns the first column of the first row as
    /// an int; the using blocks close the connection and command even when the query throws.
    /// </summary>
    private int CountRows(string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection conn = new SqlConnection(SqlHelper.Getconnstr()))
        using (SqlCommand cmd = new SqlCommand(sql, conn))
        {
            cmd.Parameters.AddRange(parameters);
            conn.Open();
            return Convert.ToInt32(cmd.ExecuteScalar());
        }
    }

    private int k;
  
    private int recordnum;

    private static int pagesize;

    private static int pagecount;
    private int pageIndex;
}
