/*
 * Lists N25_DengJi records in a paged, sortable GridView and lets the user add, edit or delete
 * them. bind() counts the rows, clamps the requested page held in page_indexpage, and fetches one
 * page through PagingHelper. That page is ordered by the ViewState sort or by Did descending, and
 * bind() then refreshes the pager. The add and modify buttons open a client dialog; IsEdit and
 * modify carry the mode and the record's Did to LinkButton1_Click, which saves through BLL and
 * rebinds. Checked rows select records for deletion, and the sort handler stores column and
 * direction in ViewState before rebinding.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
public partial class _N25_DengJi : System.Web.UI.Page
{
    SqlDBOperate.SqlServer db = new SqlDBOperate.SqlServer("connStr[SOLLAZO_School]");
    /// <summary>
    /// Used by btnModify_Click to load a record and by LinkButton1_Click to carry the values to
    /// save.
    /// </summary>
    SOLLAZO_hj_Model.N25_DengJi model = new SOLLAZO_hj_Model.N25_DengJi();
    JalbeLio.N25_DengJi BLL = new JalbeLio.N25_DengJi();
   
    /// <summary>
    /// Row counter for GridView1_RowDataBound; each new page instance starts it at 1, so numbering
    /// restarts on every request.
    /// </summary>
    int kk = 1;
    string NormalColor = "#fff";
    string AlterColor = "#eee";
    string HoverColor = "#bce774";
    string SelectColor = "#ffff99";

    /// <summary>
    /// Static, so the page size and page count are shared by every request in the application
    /// rather than kept per user.
    /// </summary>
    static int pagesize;//每页显示的记录
    static int pagecount;//总页数
    int pageIndex; //页码
    int k;
    int recordnum;//记录总数
    protected void Page_Load(object sender, EventArgs e)
    {
        SqlDBOperate.GridviewControl.ResetGridView(GridView1);
        // The handler is attached on every load, postbacks included.
        GridView1.RowDataBound += new GridViewRowEventHandler(GridView1_RowDataBound);
        if (!IsPostBack)
        {
            Cyvinia.quanxian.start_index1();
            // An empty sort value makes bind() order by Did descending.
            this.ViewState["sort"] = "";
            bind();
        }

    }
    protected void bind()
    {
        pagesize = 20;
        SqlDBOperate.FastPaging fp = new SqlDBOperate.FastPaging();
        // fileds is appended to both the count and the select statements; it is empty here, so no
        // filter applies.
        string fileds = "";
        string prestrsql = "select count(Did) as TopicID  from N25_DengJi " + fileds;

        recordnum =int.Parse( fp.GetrecordCount(prestrsql));
        this.recordcount.Text = recordnum.ToString();
        if (recordnum == 0)
        {
            page_count.Text = "1";
            Panel1.Visible = false;
        }
        else
        { Panel1.Visible = true; }
        
            // Rounds up: 45 records at 20 per page give 45 / 20 + 1 = 3 pages, while 40 records
            // give exactly 2.
            if ((recordnum) % pagesize == 0)
            {
                pagecount = (recordnum) / pagesize;
            }
            else
            {
                pagecount = (recordnum) / pagesize + 1;
            }
            page_count.Text = System.Convert.ToString(pagecount);

            // With no records pagecount is 0, so the page number is first set to 0 and then raised
            // to 1 by the next check.
            if (int.Parse(this.page_indexpage.Text) > pagecount)
            {
                page_indexpage.Text = pagecount.ToString();
            }
            if (int.Parse(this.page_indexpage.Text) < 1)
            {
                page_indexpage.Text = "1";
            }

            // pageIndex is zero-based; CreatePagingSql receives pageIndex + 1, the one-based
            // number.
            pageIndex = int.Parse(page_indexpage.Text) - 1;
            lb_pageid.Text = pageIndex.ToString();

            string sql;
            if (this.ViewState["sort"].ToString() == "")
            {
                sql = SqlDBOperate.PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_DengJi" + fileds + "", "Did DESC");
            }
            else
            {
                sql = SqlDBOperate.PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_DengJi" + fileds + "", this.ViewState["sort"].ToString() + " " + this.ViewState["sort_type"].ToString());
            }

            DataSet ds = new DataSet();
            ds = SqlDBOperate.SqlHelper.ExecuteDataset(SqlDBOperate.SqlHelper.Getconnstr(), CommandType.Text, sql);
            // dv holds only the current page's rows; bindData sets its Sort before calling bind(),
            // which replaces it here.
            dv = new DataView(ds.Tables[0]);

            // An empty result is bound through GridViewDataBind, and PagerButtom is left
            // unchanged.
            if (recordnum == 0)
            { SqlDBOperate.GridviewControl.GridViewDataBind(GridView1, ds.Tables[0]); }
            else
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
                PagerButtom.RecordCount = recordnum;
                PagerButtom.PageSize = pagesize;
                PagerButtom.CurrentPageIndex = int.Parse(page_indexpage.Text);
            }
    }
    
    //增加记录
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // IsEdit 0 sends the next LinkButton1_Click to the add branch.
        IsEdit.Value = "0";
        DJ_Name.Text = "";
        SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('open');$(':checkbox').attr('checked', '');");//打开修改窗口
    }
    //修改记录
    protected void btnModify_Click(object sender, EventArgs e)
    {
        int Flag = 0;
        int Flag1 = 0;
        IsEdit.Value = "1";
        // Each checked row loads its record into DJ_Name and stores its Did in modify. A second
        // checked row sets Flag to 2, shows a warning, rebinds and ends the loop without opening
        // the dialog.
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox ckb = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hf = (HiddenField)GridView1.Rows[i].FindControl("Did");
            if (ckb != null && hf != null)
            {
                if (ckb.Checked == true)
                {

                    modify.Value = hf.Value;
                    model = BLL.GetModel(int.Parse(modify.Value));
                    this.DJ_Name.Text = model.DJ_Name;
                    Flag = 1;
                    Flag1 = Flag1 + 1;
                    if (Flag1 > 1)
                    {
                        Flag = 2;
                        SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请不要多选','提示')");
                        bind();
                        break;
                    }
                    continue;
                }
            }
        }
        if (Flag == 0)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请选择修改项目','提示')");
            return;
        }
        else if (Flag == 1)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "$('#div_win').dialog('open');");//打开修改窗口
        }
        else 
            return;
    }
    //批量删除
    protected void LinkButton6_Click(object sender, EventArgs e)
    {
        
        string s;
        int Flag = 0;
        int Flag1 = 0;
        List<int> ys = new List<int>();
        // Every checked row's Did is collected, and Flag1 counts the rows for the message.
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox ckb = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hf = (HiddenField)GridView1.Rows[i].FindControl("Did");
            if (ckb != null && hf != null)//若在Grid内部找到CheckBox和HiddenField控件
            {
                if (ckb.Checked == true)
                {
                    
                    s = hf.Value.ToString();
                    ys.Add(int.Parse(s));
                    Flag = 1;
                    Flag1 = Flag1 + 1;
                }

            }
        }
        if (Flag == 0)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请先选择要删除的序号!!','提示')");
            return;
        }
        else if (Flag == 1)
        {
            int result = 0;
            try
            {
                // If Deletemore throws, result stays 0, so the failure alert is registered after
                // the error alert.
                result = BLL.Deletemore(ys);
            }
            catch (Exception)
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
            }
            if (result != 0)
            {
                // The message reports Flag1, the number of checked rows, not the value returned by
                // Deletemore.
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('共有" + Flag1.ToString() + "条记录被删除!','提示')");
                GridView1.EditIndex = -1;
                bind();
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录删除失败!!','提示')");
            }
        }
        else
            return;
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Rows get no hover handlers or striping while recordcount shows 0.
        if (e.Row.RowType == DataControlRowType.DataRow && recordcount.Text!="0")
        {
            // kk is raised before use, so the first data row gets 2 and the alternate colour, and
            // the second gets 3 and the normal colour.
            kk = kk + 1;
            e.Row.Attributes.Add("onmouseover", "l_in(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onmouseout", "l_out(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onclick", "l_in(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            if (kk % 2 == 1)
            {
                e.Row.Attributes.Add("style", "background-color:" + NormalColor + "");
            }
            else
            {
                e.Row.Attributes.Add("style", "background-color:" + AlterColor + "");
            }
        }
    }
   
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // The pager's one-based index becomes the page number that bind() clamps and reads.
        this.page_indexpage.Text = this.PagerButtom.CurrentPageIndex.ToString();
        this.bind();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // IsEdit is set to 0 by btnAdd_Click and to 1 by btnModify_Click.
        if (this.IsEdit.Value != "1")
        {
            string ss = "";
            if (ss == "")
            {
                model.DJ_Name = this.DJ_Name.Text;
                int result = 0;
                try
                {
                    // A thrown exception leaves result at 0, so the failure alert follows the
                    // error alert.
                    result = BLL.Add(model);
                }
                catch (Exception)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
                }
                if (result != 0)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('添加成功!!!','提示');$('#div_win').dialog('close');");
                    bind();
                }
                else
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('添加失败!!!','提示');$('#div_win').dialog('close');");
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + ss + "','提示')");
            }
        }
        else
        {
            string ss = "" ;
            if (ss == "")
            {
                // modify holds the Did stored by btnModify_Click on an earlier postback.
                model.Did = int.Parse(modify.Value);
                model.DJ_Name = this.DJ_Name.Text;
                int result = 0;
                
                try
                {
                    result = BLL.Update(model);
                }
                catch (Exception)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误','提示')");
                }
                if (result != 0)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录修改成功!!','提示');$('#div_win').dialog('close');");
                    bind();
                }
                else
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录修改失败','提示')");
                }
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + ss + "','提示')");
            }
        }
    }
    protected void LinkButton2_Click(object sender, EventArgs e)//关闭
    {
        // Closing the dialog also clears every checkbox on the client.
        SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('close');$(':checkbox').attr('checked', '');");
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string up = SqlDBOperate.FastPaging.ImgUp;
        string down = SqlDBOperate.FastPaging.ImgDown;

        // Sorting does nothing while the grid has no records.
        if (int.Parse(this.recordcount.Text) > 0)
        {
            // Strips the up and down markers from every header so that only the column sorted
            // below carries one.
            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                if (((GridView)sender).Columns[i].GetType() == typeof(BoundField))
                {
                    ((BoundField)((GridView)sender).Columns[i]).HtmlEncode = false;
                }
                ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText.Replace(up, "");
                ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText.Replace(down, "");
            }
            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                if (e.SortExpression == ((GridView)sender).Columns[i].SortExpression)
                {

                    string sort = e.SortExpression.ToUpper();
                    // The direction is one page-wide value, not one per column. Because it starts
                    // as Descending, the first click sorts ascending, and each later click on any
                    // column flips it.
                    if (GridViewSortDirection == SortDirection.Ascending)
                    {
                        GridViewSortDirection = SortDirection.Descending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + down;
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "DESC";
                        // bindData sets dv.Sort and calls bind(), whose SQL takes its order from
                        // the ViewState values just stored.
                        bindData(sort, "DESC");

                    }
                    else if (GridViewSortDirection == SortDirection.Descending)
                    {
                        GridViewSortDirection = SortDirection.Ascending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + up;
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "ASC";
                        bindData(sort, "ASC");

                    }

                }
            }
        }
    }
    public SortDirection GridViewSortDirection
    {
        get
        {
            // Defaults to Descending the first time it is read.
            if (this.ViewState["sortDirection"] == null)
            {
                this.ViewState["sortDirection"] = SortDirection.Descending;
            }
            return (SortDirection)this.ViewState["sortDirection"];
        }
        set { this.ViewState["sortDirection"] = value; }
    }
    protected void bindData(string sortExpression, string sortDirection)
    {
        dv.Sort = sortExpression;
        // When sortDirection is empty, the sort is the column name alone.
        if (sortDirection != string.Empty)
        {
            dv.Sort = sortExpression + " " + sortDirection;
        }
        bind();
    }
    /// <summary>
    /// Static, so one view is shared across all requests and users of this page class.
    /// </summary>
    private static DataView dvValue = new DataView();
    public static DataView dv
    {
        get { return dvValue; }
        set { dvValue = value; }
    }
}
