/*
 * Lists, adds, edits and deletes term rows in N25_Basic_Term, each tied to a year from
 * N25_Basic_Year, and marks one term as current. On first load the year drop-down is filled and
 * bind() loads one page of the grid; every later change calls bind() again to refresh it. The Add
 * and Modify buttons fill the shared dialog and set IsEdit ("0" insert, "1" update) and modify
 * (the chosen TerId), which LinkButton1_Click reads on save. Marking a term current always first
 * sets TerNow to 0 on every row, so the chosen term ends up the only row with TerNow 1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SqlDBOperate;
using Cyvinia;
using System.Collections.Generic;
using System.Text;

public partial class _N25_Basic_Term : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected Label lblList;
    protected Button btnAdd;
    protected Button btnModify;
    protected Button btnDelete;
    protected Panel chkpanel;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager PagerButtom;
    protected Panel Panel1;
    protected HiddenField IsEdit;
    protected HiddenField modify;
    protected UpdatePanel UpdatePanel1;
    protected DropDownList year_name;
    protected TextBox ter_name;
    protected CheckBox is_Ter;
    protected UpdatePanel UpdatePanel2;
    protected Button Button1;
    protected Button Button2;
    protected HtmlForm form1;
    protected Label lb_pageid;
    protected Label recordcount;
    protected Label page_indexpage;
    protected Label page_count;

    /// <summary>
    /// Static, so these values are shared by every instance of the page across requests; bind()
    /// assigns both before reading them.
    /// </summary>
    private static int pagesize;
    private static int pagecount;
    private int pageIndex;
    private int k;
    private int recordnum;

    //数据库操作对象实例化
    SqlServer db = new SqlServer("connStr[N25175_School]");
    /// <summary>
    /// Row counter for the client hover scripts; it starts at 1 on each request and
    /// GridView1_RowDataBound raises it before use, so the first data row gets 2.
    /// </summary>
    int kk = 1;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The grid is reset and the RowDataBound handler attached on every request, postbacks
        // included, because handlers added in code do not persist between requests.
        GridviewControl.ResetGridView(GridView1);
        GridView1.RowDataBound += GridView1_RowDataBound;

        if (!IsPostBack)
        {
            quanxian.start_index1();

            string sql = "";
            sql = "select YeaId,YeaName from  N25_Basic_Year ";
            DataTable dt = db.DataTable(sql);
            // With no year rows the drop-down is left unbound, and the duplicate checks and saves
            // then read its SelectedValue as it stands.
            if (dt.Rows.Count > 0)
            {
                year_name.DataTextField = "YeaName";
                year_name.DataValueField = "YeaId";
                year_name.DataSource = dt;
                year_name.DataBind();
            }
            bind();
        }
    }

    /// <summary>
    /// 分页、排序、数据绑定
    /// </summary>
    protected void bind()
    {
        // Page size is fixed at 20 rows.
        pagesize = 20;
        FastPaging paging = new FastPaging();
        string sColWhere;
        sColWhere = "";

        // sColWhere is empty here, so the count covers every term row.
        string sqlselect = "select count(TerId) as TopicID  from N25_Basic_Term " + sColWhere;

        recordnum = int.Parse(paging.GetrecordCount(sqlselect));
        recordcount.Text = recordnum.ToString();
        // page_count set here is replaced below, since pagecount is written to it in both cases.
        if (recordnum == 0)
        {
            page_count.Text = "1";
            Panel1.Visible = false;

        }
        else
        {
            Panel1.Visible = true;
        }
        // Ceiling division: 45 records gives 45/20 = 2 remainder 5, so 3 pages; 40 gives exactly
        // 2; 0 records gives 0 pages.
        if (recordnum % pagesize == 0)
        {
            pagecount = recordnum / pagesize;
        }
        else
        {
            pagecount = recordnum / pagesize + 1;
        }
        page_count.Text = Convert.ToString(pagecount);

        // page_indexpage.Text must hold an integer or int.Parse throws. With 0 pages the first
        // check sets it to "0" and the second then raises it to "1".
        if (int.Parse(page_indexpage.Text) > pagecount)
            page_indexpage.Text = pagecount.ToString();
        if (int.Parse(page_indexpage.Text) < 1)
            page_indexpage.Text = "1";
        // The pager and label work 1-based, FastPaging.Paging 0-based: page 3 becomes pageIndex 2.
        pageIndex = int.Parse(page_indexpage.Text) - 1;
        lb_pageid.Text = pageIndex.ToString();
        if (sColWhere != "")
        {
            // Drops the first six characters of a non-empty filter before it is passed to Paging;
            // with the empty filter this step is skipped.
            sColWhere = sColWhere.Substring(6);

        }
        // The year join supplies YeaName, which is concatenated with TerName into the kk column;
        // rows are ordered on TerId.
        string strSql = FastPaging.Paging(pagesize, pageIndex, recordnum, "N25_Basic_Term left join N25_Basic_Year on YeaId=TerYeaId ", "*,YeaName+TerName as kk", "TerId", true, sColWhere);

        DataSet ds = new DataSet();
        // This query runs through SqlHelper's own connection string, not through the db object
        // used elsewhere on the page.
        ds = SqlHelper.ExecuteDataset(SqlHelper.Getconnstr(), CommandType.Text, strSql);
        if (recordnum == 0)
        {
            // With no records the empty table goes to GridviewControl.GridViewDataBind and the
            // pager keeps its previous settings.
            GridviewControl.GridViewDataBind(GridView1, ds.Tables[0]);
        }
        else
        {
            GridView1.DataSource = ds;
            GridView1.DataBind();
            PagerButtom.RecordCount = recordnum;
            PagerButtom.PageSize = pagesize;
            // The pager gets the clamped 1-based page number from page_indexpage.
            PagerButtom.CurrentPageIndex = int.Parse(page_indexpage.Text);
        }
    }

    //新增
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Clears the dialog and sets IsEdit to "0" so that the save handler takes the insert
        // branch.
        ter_name.Text = "";
        is_Ter.Checked = false;
        IsEdit.Value = "0";
        FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('open');$(':checkbox').attr('checked', '');");
    }

    //修改
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // chk_state: 0 = nothing checked, 1 = exactly one checked, 2 = more than one. With rows A
        // and B checked, A loads the form, then B overwrites modify and the form, chk_num reaches
        // 2, an alert is shown, the grid rebinds and the loop stops without opening the dialog.
        int chk_state = 0, chk_num = 0;
        IsEdit.Value = "1";
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hfId = (HiddenField)GridView1.Rows[i].FindControl("TerId");
            // Rows lacking either the checkbox or the TerId hidden field are skipped.
            if ((chk != null) && (hfId != null))
            {
                if (chk.Checked)
                {
                    modify.Value = hfId.Value;

                    string sql1 = "";
                    sql1 = "select * from  N25_Basic_Term left join  N25_Basic_Year on  YeaId=TerYeaId  where TerId='" + modify.Value.Replace("'", "''") + "' ";
                    DataTable dt1 = db.DataTable(sql1);
                    if (dt1.Rows.Count > 0)
                    {
                        ter_name.Text = dt1.Rows[0]["TerName"].ToString();
                        year_name.SelectedValue = dt1.Rows[0]["TerYeaId"].ToString();
                        // TerNow is compared as the string "1", so any other value leaves the box
                        // unchecked.
                        if (dt1.Rows[0]["TerNow"].ToString() == "1")
                        {
                            is_Ter.Checked = true;
                        }
                        else
                        {
                            is_Ter.Checked = false;
                        }

                    }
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
            FastPaging.ExeScript(this.Page, UpdatePanel1, "$('#div_win').dialog('open'); ");
        }

    }
    //删除
    protected void LinkButton6_Click(object sender, EventArgs e)
    {

        string msg;
        int chk_state = 0, chk_num = 0;

        // One delete statement is collected per checked row and all are handed to db.ExecuteSql
        // together after the loop.
        List<string> lb = new List<string>();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hfId = (HiddenField)GridView1.Rows[i].FindControl("TerId");
            if ((chk != null) && (hfId != null))
            {
                if (chk.Checked)
                {

                    msg = hfId.Value.ToString().Replace("'", "''");
                    lb.Add("delete from N25_Basic_Term where TerId='" + msg + "'");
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
                // On an exception only the error alert is shown and the grid is not rebound.
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误','提示')");
                return;
            }
            if (ret == true)
            {
                // chk_num is the number of checked rows, reported as the count of deleted records.
                FastPaging.ExeScript(this.Page, UpdatePanel1, "message('共有" + chk_num + "条记录被删除!',0)");
                // Leaves any row edit mode before the grid is rebound.
                GridView1.EditIndex = -1;
                bind();
            }
            else
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('记录删除失败','提示')");
            }

        }
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dr = (DataRowView)e.Row.DataItem;
            // bind() sets recordcount before binding, so the placeholder row bound for an empty
            // table gets no handlers and no field lookups.
            if (recordcount.Text != "0")
            {
                kk++;
                e.Row.Attributes.Add("onmouseover", "l_in(this," + kk + ")");
                e.Row.Attributes.Add("onmouseout", "l_out(this," + kk + ")");
                e.Row.Attributes.Add("onclick", "l_in(this," + kk + ")");

                Button Button3 = (Button)e.Row.FindControl("Button3");
                Label Label1 = (Label)e.Row.FindControl("Label1");

                // The current term shows Label1 with its text in place of Button3; every other row
                // shows Button3 and hides the label.
                if (dr["TerNow"].ToString() == "1")
                {
                    Button3.Visible = false;
                    Label1.Visible = true;
                    Label1.Text = "当前学期";
                }
                else
                {
                    Button3.Visible = true;
                    Label1.Visible = false;
                }
            }
        }
    }
    //分页
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // bind() reads the page number from page_indexpage, so the pager's new index is copied
        // there first.
        page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();
        bind();
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Any IsEdit value other than "1", including an empty one, takes the insert branch.
        if (IsEdit.Value != "1")
        {
            string s = "";
            // The only validation is a non-empty term name; the alert below shows the collected
            // message.
            if (ter_name.Text == "")
            {
                s += "请输入学期信息！！<br>";
            }

            if (s == "")
            {
                string ss = "";
                if (is_Ter.Checked == true)
                {
                    ss = "1";
                }
                else
                {
                    ss = "0";
                }
                DataTable ds;
                // Counts terms with the same name in the selected year; the insert goes ahead only
                // when this is 0.
                ds = db.DataTable("select count(*) from N25_Basic_Term left join N25_Basic_Year on YeaId=TerYeaId  where TerName='" + utils.CheckStr(ter_name.Text) + "' and YeaId='" + year_name.SelectedValue.Replace("'", "''") + "'");
                int valueString = Int32.Parse(ds.Rows[0].ItemArray.GetValue(0).ToString());
                if (valueString == 0)
                {
                    List<SqlServerPara> lb = new List<SqlServerPara>();

                    StringBuilder strSql = new StringBuilder();
                    // The reset goes in the same batch ahead of the insert, so the new row keeps
                    // TerNow 1 while all older rows drop to 0.
                    if (is_Ter.Checked) strSql.Append("update N25_Basic_Term set TerNow=0 ;");
                    strSql.Append("insert into N25_Basic_Term(TerYeaId,TerName,TerDate,TerNow) values(");
                    strSql.Append("@TerYeaId,@TerName,@TerDate,@TerNow)");
                    SqlServerPara lt = new SqlServerPara();
                    SqlParameter[] para ={
                 new SqlParameter("@TerYeaId",year_name.SelectedValue),
                  new SqlParameter("@TerName",ter_name.Text),
                  new SqlParameter("@TerDate",System.DateTime.Now.ToShortDateString()),
                  new SqlParameter("@TerNow",ss)
                 };
                    lt.sql = strSql.ToString();
                    lt.para = para;
                    lb.Add(lt);
                    bool ret;
                    ret = db.ExecuteSql(lb);
                    // When ret is false no message is shown and the dialog stays open.
                    if (ret == true)
                    {
                        FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('添加成功!!!','提示');$('#div_win').dialog('close');");

                        bind();
                    }
                }
                else
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('学期信息已存在，请不要重复添加!!!','提示')");
                    return;
                }
            }
            else
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('" + s + "','提示')");
            }

        }
        else //修改
        {
            string s = "";
            if (ter_name.Text == "")
            {
                s += "请输入学期信息！！<br>";
            }

            if (s == "")
            {
                DataTable ds;
                // Same duplicate check as on insert, but the row being edited is excluded by TerId
                // so it does not count against itself.
                ds = db.DataTable("select count(*) from N25_Basic_Term left join N25_Basic_Year on YeaId=TerYeaId  where TerName='" + utils.CheckStr(ter_name.Text) + "' and YeaId='" + year_name.SelectedValue.Replace("'", "''") + "' and TerId!='" + modify.Value.Replace("'", "''") + "'");
                int valueString = Int32.Parse(ds.Rows[0].ItemArray.GetValue(0).ToString());
                if (valueString == 0)
                {

                    string ss = "";
                    if (is_Ter.Checked == true)
                    {
                        ss = "1";
                    }
                    else
                    {
                        ss = "0";
                    }

                    List<SqlServerPara> lb = new List<SqlServerPara>();

                    StringBuilder strSql = new StringBuilder();
                    // As on insert, the reset runs before the update, so only the edited row can
                    // end with TerNow 1.
                    if (is_Ter.Checked) strSql.Append("update N25_Basic_Term set TerNow=0 ;");
                    strSql.Append("update  N25_Basic_Term set TerName=@TerName,TerYeaId=@TerYeaId,TerDate=@TerDate,TerNow=@TerNow   where TerId=@TerId ");
                    SqlServerPara lt = new SqlServerPara();
                    SqlParameter[] para ={
                 new SqlParameter("@TerName",ter_name.Text),
                  new SqlParameter("@TerYeaId",year_name.SelectedValue),
                  new SqlParameter("@TerDate",System.DateTime.Now.ToShortDateString()),
                    new SqlParameter("@TerNow",ss),
                  new SqlParameter("@TerId",modify.Value)
                 };
                    lt.sql = strSql.ToString();
                    lt.para = para;
                    lb.Add(lt);
                    bool ret;
                    ret = db.ExecuteSql(lb);



                    if (ret == true)
                    {
                        FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('修改成功!!','提示');$('#div_win').dialog('close');");
                        bind();
                    }
                }
                else
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('学期信息已存在，请不要重复添加!!!','提示')");
                    return;
                }


            }
            else
            {
                FastPaging.ExeScript(Page, UpdatePanel1, "jAlert('" + s + "','提示')");
            }


        }
    }

    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        // Only unchecks every checkbox on the client; no server data changes.
        FastPaging.ExeScript(this.Page, UpdatePanel1, "$(':checkbox').attr('checked', '');");

    }


    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument holds the row's TerId.
        string TerId = e.CommandArgument.ToString();
        if (e.CommandName == "ffx")
        {

            // Two update statements go in one string: the first clears TerNow on every row, the
            // second sets it to 1 on the chosen TerId; other command names do nothing.
            string sql = " update N25_Basic_Term set TerNow=0 ";
            sql += "update  N25_Basic_Term set TerNow=1 where TerId='" + TerId.Replace("'", "''") + "' ";
            db.ExecuteSql(sql);
            bind();

        }
    }
}
