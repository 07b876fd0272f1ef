/*
 * Lists department records in a paged grid and lets the user add, edit, delete and sort them.
 * Page_Load wires row styling and, on the first request, clears the saved sort and calls bind.
 * bind counts the rows, clamps the page number held in page_indexpage, builds a paging query
 * ordered by DepId DESC or by the sort saved in ViewState, and binds the grid and pager. The add
 * and modify buttons fill DepName and the IsEdit and modify hidden fields before opening the
 * client dialog, and LinkButton1 reads those fields to choose between BLL.Update and BLL.Add.
 * Deleting, saving, paging and sorting all end by calling bind again.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SqlDBOperate;
using JalbeLio;
public partial class _N25_Basic_Department : System.Web.UI.Page
{
    SqlDBOperate.SqlServer db = new SqlDBOperate.SqlServer("connStr[N25175_School]");
    /// <summary>
    /// A new page instance serves each request, so this model does not carry over from btnModify;
    /// LinkButton1 rebuilds it from the modify hidden field and DepName.
    /// </summary>
    private SOLLAZO_hj_Model.N25_Basic_Department model = new SOLLAZO_hj_Model.N25_Basic_Department();
    /// <summary>
    /// 当前页
    /// </summary>
    private int pageIndex;
    /// <summary>
    /// These two fields are static, so every request to this page shares them; bind assigns both
    /// before reading them.
    /// </summary>
    private static int pagesize;
    private static int pagecount;
    int k;
    /// <summary>
    /// RowDataBound increments this before using it, so the first data row gets 2 (AlterColor) and
    /// the second gets 3 (NormalColor).
    /// </summary>
    int kk = 1;
    /// <summary>
    /// Total row count from the count query in bind; it drives the page count and the pager.
    /// </summary>
    int recordnum;
    JalbeLio.N25_Basic_Department BLL = new JalbeLio.N25_Basic_Department();
    /// <summary>
    /// These four colors go to the client-side l_in and l_out handlers on every data row and set
    /// the starting stripe color.
    /// </summary>
    private string NormalColor = "#fff";//正常
    private string AlterColor = "#eee";//间行换颜色
    private string HoverColor = "#bce774";//鼠标划过
    private string SelectColor = "#ffff99";//已选度
    /// <summary>
    /// Backing store for the static dv property, which bind replaces on each call.
    /// </summary>
    private static DataView dvValue = new DataView();
    /// <summary>
    /// 页面加载方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        SqlDBOperate.GridviewControl.ResetGridView(GridView1);
        // The handler is attached in code, so this has to run on every request, postbacks
        // included.
        GridView1.RowDataBound += new GridViewRowEventHandler(GridView1_RowDataBound);
        if (!IsPostBack)
        {
            Cyvinia.quanxian.start_index1();
            // An empty sort makes bind take the default DepId DESC branch; it also keeps
            // ViewState["sort"].ToString() from running on a null value.
            this.ViewState["sort"] = "";
            bind();
        }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    /// <summary>
    /// 进行绑定
    /// </summary>
    protected void bind()
    {
        pagesize = 20;
        SqlDBOperate.FastPaging paging = new SqlDBOperate.FastPaging();
        // Empty filter appended to both the count query and the select query, so both always cover
        // the whole table.
        string str = "";
        string sql = "select count(DepId) as TopicID  from N25_Basic_Department " + str;
        // The count comes back as a string under the alias TopicID and is parsed to an int.
        recordnum = int.Parse(paging.GetrecordCount(sql));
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

        // Ceiling division: 45 rows at 20 per page gives 45/20 = 2 with remainder 5, so 3 pages;
        // 40 rows gives exactly 2.
        if (recordnum % pagesize == 0)
        {
            pagecount = recordnum / pagesize;
        }
        else
        {
            pagecount = recordnum / pagesize + 1;
        }
        page_count.Text = Convert.ToString(pagecount);
        // The upper bound is applied before the lower one. With 3 pages, a typed 7 becomes 3; with
        // 0 pages, the value becomes 0 and the next check raises it to 1.
        if (int.Parse(page_indexpage.Text) > pagecount)
        {
            page_indexpage.Text = pagecount.ToString();
        }
        if (int.Parse(page_indexpage.Text) < 1)
        {
            page_indexpage.Text = "1";
        }
        // pageIndex is zero-based for the label, and the paging helper gets pageIndex + 1, which
        // is one-based.
        pageIndex = int.Parse(page_indexpage.Text) - 1;
        lb_pageid.Text = pageIndex.ToString();
        string query;
        // An empty sort means no column header has been clicked; otherwise the column and the
        // ASC/DESC stored by GridView1_Sorting form the order clause.
        if (this.ViewState["sort"].ToString() == "")
        {
            query = SqlDBOperate.PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_Basic_Department" + str + "", "DepId DESC");
        }
        else
        {
            query = SqlDBOperate.PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_Basic_Department" + str + "", this.ViewState["sort"].ToString() + " " + this.ViewState["sort_type"].ToString() + "");
        }
        DataSet ds = new DataSet();
        ds = SqlHelper.ExecuteDataset(SqlHelper.Getconnstr(), CommandType.Text, query);
        // The static dv is reassigned to a view over the fetched page, which discards any Sort
        // that bindData set on the previous view.
        dv = new DataView(ds.Tables[0]);

        // With no records, the empty table is bound through GridViewDataBind and the method
        // returns before the pager is set up.
        if (recordnum == 0)
        {
            SqlDBOperate.GridviewControl.GridViewDataBind(GridView1, ds.Tables[0]);
            return;
        }
        GridView1.DataSource = ds;
        GridView1.DataBind();

        PagerButtom.RecordCount = recordnum;
        PagerButtom.PageSize = pagesize;
        // The pager takes the one-based page number straight from the text box.
        PagerButtom.CurrentPageIndex = int.Parse(page_indexpage.Text);
    }

    /// <summary>
    /// 添加按钮方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // "0" tells LinkButton1 to add a new record rather than update one.
        IsEdit.Value = "0";
        DepName.Text = "";
        // Opens the edit dialog and unchecks every checkbox on the page.
        SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel2, "$('#div_win').dialog('open');$(':checkbox').attr('checked', '');");
    }
    /// <summary>
    /// 修改按钮方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // N records the outcome: 0 means nothing was checked, 1 means exactly one row, 2 means
        // more than one. NN counts the checked rows found so far.
        int N = 0;
        int NN = 0;
        IsEdit.Value = "1";
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox cb = ((CheckBox)GridView1.Rows[i].FindControl("checkbox1"));
            HiddenField ld = ((HiddenField)GridView1.Rows[i].FindControl("DepId"));

            // Rows without the checkbox1 and DepId template controls return null from FindControl
            // and are skipped.
            if (cb != null && ld != null && cb.Checked)
            {
                modify.Value = ld.Value;
                // Loads the stored record by the id from the row's hidden field, so the dialog
                // shows the current DepName.
                model = BLL.GetModel(int.Parse(modify.Value));
                DepName.Text = model.DepName;
                N = 1;
                NN += 1;
                // On the second checked row the loop warns, rebinds and stops; N = 2 then
                // suppresses both messages below. The first row's id and name stay in modify and
                // DepName.
                if (NN > 1)
                {
                    N = 2;
                    SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请不要多选','提示')");
                    bind();
                    break;
                }
            }
        }
        if (N == 0)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请选择修改项目','提示')");
        }
        else if (N == 1)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "$('#div_win').dialog('open');");
        }
    }
    /// <summary>
    /// 删除信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LinkButton6_Click(object sender, EventArgs e)
    {

        string str = "";
        int a = 0;//没有选中
        int NN = 0;
        // Collects the id of every checked row so Deletemore removes them all in one call.
        System.Collections.Generic.List<int> listNum = new System.Collections.Generic.List<int>();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox cb = ((CheckBox)GridView1.Rows[i].FindControl("checkbox1"));
            HiddenField ld = ((HiddenField)GridView1.Rows[i].FindControl("DepId"));
            if (cb != null && ld != null && cb.Checked)
            {
                str = ld.Value.ToString();
                listNum.Add(int.Parse(str));
                a = 1;//选中时        
                NN++;
            }
        }
        if (a == 0)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请先选择要删除的序号!!','提示')");
        }
        else if (a == 1)//选中时
        {
            int s = 0;
            try
            {
                // If Deletemore throws, s stays 0, so after the error alert the failure alert
                // below is queued as well.
                s = BLL.Deletemore(listNum);
            }
            catch (Exception ex)
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误!!','提示')");
            }
            if ((s != 0))
            {
                // The reported count is NN, the number of checked rows, not the value returned by
                // Deletemore.
                SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('共有" + NN.ToString() + "条记录被删除!','提示')");
                // Leaves edit mode before rebinding so no row is rendered in edit form.
                GridView1.EditIndex = -1;
                bind();
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('记录删除失败!!','提示')");
            }
        }
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowDataBound(Object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        // Only data rows are styled, and only when the count label is not "0", so the placeholder
        // row bound for an empty table is left alone.
        if (e.Row.RowType == DataControlRowType.DataRow && recordcount.Text != "0")
        {
            //行号
            kk++;

            // Each handler gets the row number and all four colors, so the client code can work
            // out the row's stripe color when the pointer leaves.
            e.Row.Attributes.Add("onmouseover", "l_in(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onmouseout", "l_out(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onclick", "l_in(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            // Odd row numbers get NormalColor and even ones AlterColor, which gives alternating
            // stripes.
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
        // Copies the pager's one-based index into the text box that bind reads and clamps.
        page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();
        bind();
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        string error;
        int s;
        // IsEdit is "1" only after btnModify found exactly one checked row; btnAdd sets "0".
        if (IsEdit.Value == "1")
        {
            error = "";
            if (error == "")
            {
                // The id comes from the modify hidden field set by btnModify, because the model is
                // not kept between requests.
                model.DepId = int.Parse(modify.Value);
                model.DepName = DepName.Text;
                s = 0;
                try
                {
                    s = BLL.Update(model);
                }
                catch (Exception ex)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误','提示')");
                }
                if ((s != 0))
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('记录修改成功!!','提示');$('#div_win').dialog('close');");
                    // Rebinds only on success, so the grid shows the changed name.
                    bind();
                }
                else
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('记录修改失败','提示')");
                }
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('" + error + "','提示')");
            }
        }
        else
        {
            error = "";
            if (error == "")
            {
                model.DepName = DepName.Text;
                s = 0;
                try
                {
                    // If Add throws, s stays 0, so the failure alert follows the error alert and
                    // also closes the dialog.
                    s = BLL.Add(model);
                }
                catch (Exception ex)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误!!','提示')");
                }
                if ((s != 0))
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('添加成功!!!','提示');$('#div_win').dialog('close');");
                    bind();
                }
                else
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('添加失败!!!','提示');$('#div_win').dialog('close');");
                }
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('" + error + "','提示')");
            }
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        // Closes the dialog and clears all checkboxes without saving anything.
        SqlDBOperate.FastPaging.ExeScript(this.Page, this.UpdatePanel2, "$('#div_win').dialog('close');$(':checkbox').attr('checked', '');");
    }
    /// <summary>
    /// 绑定事件控件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        String ImgUp = FastPaging.ImgUp;
        String ImgDown = FastPaging.ImgDown;
        if (Int32.Parse(recordcount.Text) > 0)
        {
            // The first pass strips both arrow markers from every header, so only the column being
            // sorted ends up with one.
            for (int i = 0; i <= (((GridView)sender).Columns.Count - 1); i++)
            {
                if (((GridView)sender).Columns[i].GetType() == typeof(BoundField)) ((BoundField)((GridView)sender).Columns[i]).HtmlEncode = false;
                ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText.Replace(ImgUp, "");
                ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText.Replace(ImgDown, "");
            }
            for (int i = 0; i <= (((GridView)sender).Columns.Count - 1); i++)
            {
                // GridViewSortDirection is a single value for the whole grid and starts as
                // Descending, so the first click sorts ASC with ImgUp and the next click sorts
                // DESC with ImgDown.
                if (e.SortExpression == ((GridView)sender).Columns[i].SortExpression)
                {
                    // The upper-cased expression is used only for the DataView sort in bindData;
                    // the SQL order clause uses the expression as given.
                    String st = e.SortExpression.ToUpper();
                    if (GridViewSortDirection == SortDirection.Ascending)
                    {
                        GridViewSortDirection = SortDirection.Descending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + ImgDown;
                        // Saving the column and direction in ViewState lets bind rebuild the same
                        // order on later postbacks, such as page changes.
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "DESC";
                        bindData(st, "DESC");
                    }
                    else if (GridViewSortDirection == SortDirection.Descending)
                    {
                        GridViewSortDirection = SortDirection.Ascending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + ImgUp;
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "ASC";
                        bindData(st, "ASC");
                    }
                }
            }
        }
    }
    public SortDirection GridViewSortDirection
    {
        get
        {
            // Defaults to Descending on first access, so the first toggle in GridView1_Sorting
            // produces Ascending.
            if (ViewState["sortDirection"] == null)
                ViewState["sortDirection"] = SortDirection.Descending;

            return (SortDirection)ViewState["sortDirection"];
        }
        set { ViewState["sortDirection"] = value; }
    }
    /// <summary>
    /// Sets a sort on the current dv and then calls bind, which replaces dv, so the order the user
    /// sees comes from the ViewState sort in the SQL query.
    /// </summary>
    protected void bindData(string sortExpression, string sortDirection)
    {

        dv.Sort = sortExpression;
        if (sortDirection != string.Empty)
        {
            dv.Sort = sortExpression + " " + sortDirection;
        }
        bind();
    }
    /// <summary>
    /// A static property, so every request to this page shares one DataView through dvValue.
    /// </summary>
    public static DataView dv
    {
        set { dvValue = value; }
        get { return dvValue; }
    }
}
