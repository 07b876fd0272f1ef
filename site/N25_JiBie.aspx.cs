/*
 * Shows N25_JiBie records in a GridView twenty rows per page and supports adding, editing and
 * deleting them through a jQuery dialog. Each successful change ends with bind, which counts the
 * rows, clamps the page number in page_indexpage, runs a paging query and rebinds the grid and the
 * pager. IsEdit passes the insert-or-update choice from btnAdd_Click or btnModify_Click to
 * LinkButton1_Click, while modify passes the chosen Jid. Column sorting stores its column and
 * direction in ViewState, which bind reads on every later page change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JalbeLio;
using SOLLAZO_hj_Model;


public partial class _N25_JiBie : System.Web.UI.Page
{
    SqlDBOperate.SqlServer db = new SqlDBOperate.SqlServer("connStr[N25175_School]");
    /// <summary>
    /// model is both the record loaded for editing and the object filled from the form before Add
    /// or Update.
    /// </summary>
    SOLLAZO_hj_Model.N25_JiBie model = new SOLLAZO_hj_Model.N25_JiBie();
    JalbeLio.N25_JiBie BLL = new JalbeLio.N25_JiBie();
    /// <summary>
    /// bind sets pagesize to 20 each time it runs and recomputes pagecount from the row count.
    /// </summary>
    private static int pagesize;
    private static int pagecount;
    //当前第几页-1
    private int pageIndex = 0;
    //已选条数
    private int k;
    //记录数
    private int recordnum = 0;
    /// <summary>
    /// Alternating-colour counter; it starts at 1 per request, so the first data row is numbered 2.
    /// </summary>
    int kk = 1;
    /// <summary>
    /// These colours go to the row's l_in and l_out script handlers and set each row's starting
    /// background.
    /// </summary>
    string NormalColor = "#fff", AlterColor = "#eee", HoverColor = "#bce774", SelectColor = "#ffff99";
    static DataView dvValue = new DataView();
    /// <summary>
    /// Every bind call replaces this view with one over the fetched page, and bindData sets its
    /// Sort just before calling bind.
    /// </summary>
    public static DataView dv//定义静态dataview属性dv
    {
        get { return dvValue; }
        set { dvValue = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The grid reset and the RowDataBound hookup happen on every request, not only on the
        // first load.
        SqlDBOperate.GridviewControl.ResetGridView(GridView1);
        this.GridView1.RowDataBound += new GridViewRowEventHandler(this.GridView1_RowDataBound);
        if (!IsPostBack)
        {
            // Called only on the first load, before the sort state is set and the grid is bound.
            Cyvinia.quanxian.start_index1();//权限
            // The empty sort selects the default Jid DESC order in bind and must exist before bind
            // calls ToString on it.
            this.ViewState["sort"] = "";
            bind();
        }
    }
    //数据绑定
    protected void bind()
    {
        pagesize = 20;
        SqlDBOperate.FastPaging fp = new SqlDBOperate.FastPaging();
        //对检索的数据进行分页
        string sqlstr_where = "" ;

        string recordcount_sql = "select count(Jid) as TopicID  from N25_JiBie " + sqlstr_where;
        // The count comes back as text and is parsed into the total number of rows.
        recordnum = int.Parse(fp.GetrecordCount(recordcount_sql));

        recordcount.Text = recordnum.ToString();
        if (recordnum == 0)
        {
            page_count.Text = "1";
            Panel1.Visible = false;
        }
        else
            Panel1.Visible = true;

        // Rounds up: 45 rows make 2 full pages plus 5 rows, so 3 pages; 40 rows make 2; 0 rows
        // make 0.
        if (recordnum % pagesize == 0)
            pagecount = recordnum / pagesize;
        else
            pagecount = recordnum / pagesize + 1;

        page_count.Text = System.Convert.ToString(pagecount);
        // Keeps the one-based page number within 1..pagecount, so page 5 of 3 becomes 3. With zero
        // rows it is set to 0 and then raised to 1 by the following check.
        if (int.Parse(page_indexpage.Text) > pagecount)
        {
            page_indexpage.Text = pagecount.ToString();
        }
        if (int.Parse(page_indexpage.Text) < 1)
        {
            page_indexpage.Text = "1";
        }
        // pageIndex is zero-based and is displayed in lb_pageid; the paging helper receives it as
        // the one-based pageIndex + 1.
        pageIndex = int.Parse(page_indexpage.Text) - 1;

        lb_pageid.Text = pageIndex.ToString();
        string pagingSql;
        // With no saved sort, rows come newest Jid first; otherwise the column and ASC or DESC
        // stored by GridView1_Sorting decide the order.
        if (this.ViewState["sort"].ToString() == "")
            pagingSql = SqlDBOperate.PagingHelper.CreatePagingSql(recordnum, pagesize, ((pageIndex + 1)), "select * from  N25_JiBie" + sqlstr_where + "", "Jid DESC");
        else
            pagingSql = SqlDBOperate.PagingHelper.CreatePagingSql(recordnum, pagesize, ((pageIndex + 1)), "select * from  N25_JiBie" + sqlstr_where + "", this.ViewState["sort"].ToString() + " " + this.ViewState["sort_type"].ToString());
        DataSet ds = new DataSet();
        ds = SqlDBOperate.SqlHelper.ExecuteDataset(SqlDBOperate.SqlHelper.Getconnstr(), CommandType.Text, pagingSql);
        // A fresh view over the fetched rows replaces dv, so any Sort on the previous view is
        // gone.
        dv = new DataView(ds.Tables[0]);

        // For zero rows the helper binds the empty table, and the method returns before updating
        // the pager.
        if (recordnum == 0)
        {
            SqlDBOperate.GridviewControl.GridViewDataBind(GridView1, ds.Tables[0]);
            return;
        }
        GridView1.DataSource = ds;
        GridView1.DataBind();
        PagerButtom.RecordCount = recordnum;
        PagerButtom.PageSize = pagesize;
        // The pager receives the one-based page number that Pager_PageChanged reads back later.
        PagerButtom.CurrentPageIndex = int.Parse(page_indexpage.Text);//当前x页
    }
    /// <summary>
    /// IsEdit 0 makes LinkButton1_Click insert; the name box is emptied, and the script opens the
    /// dialog and clears every checkbox on the page.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        IsEdit.Value = "0";
        JB_Name.Text = "";
        SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('open');$(':checkbox').attr('checked', '');");
    }
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // flag is 0 with no selection and 1 with one; flag2 counts how many checked rows have been
        // met.
        int flag = 0;//是否有选中的标志位 判断是否大于一个
        int flag2 = 0;//是否有选中的标志位 判断是否有选中的

        IsEdit.Value = "1";
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow gr = GridView1.Rows[i];
            CheckBox cb = (CheckBox)gr.FindControl("checkbox1");
            HiddenField hdjid = (HiddenField)gr.FindControl("Jid");
            // A checked row stores its Jid in modify and loads its JB_Name into the box, so one
            // selection fills the dialog for editing.
            if (cb != null && hdjid != null && cb.Checked == true)//checkbox可见且选中
            {
                modify.Value = hdjid.Value;
                model = BLL.GetModel(int.Parse(modify.Value));
                JB_Name.Text = model.JB_Name;
                flag = 1;//有选中
                flag2++;//对其进行加
                // A second checked row triggers the alert, a rebind and a return without opening
                // the dialog; modify is left holding the second row's Jid.
                if (flag2 > 1)
                {
                    flag = 2;//多选
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请不要多选','提示')");
                    bind();
                    return;
                }
            }
        }
        // Only a single selected row opens the dialog, already filled for editing.
        if (flag == 0)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请选择修改项目','提示')");
            return;
        }
        else if (flag == 1)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "$('#div_win').dialog('open');");
        }
    }
    /// <summary>
    /// Gathers the Jid of every checked row on the current page and removes them all in a single
    /// Deletemore call.
    /// </summary>
    protected void LinkButton6_Click(object sender, EventArgs e)
    {
        string myid;

        int flag = 0;//是否有选中的标志位
        int flag2 = 0;//已选择的记录数key
        List<int> MyKey = new List<int>();//存储选中的key
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            GridViewRow gr = GridView1.Rows[i];
            CheckBox cb = (CheckBox)gr.FindControl("checkbox1");
            HiddenField hdjid = (HiddenField)gr.FindControl("Jid");
            if (cb != null && hdjid != null && cb.Checked == true)//checkbox可见且选中
            {
                myid = hdjid.Value.ToString();
                MyKey.Add(int.Parse(myid));
                flag = 1;//有选中
                flag2++;//对其进行加
            }
        }
        if (flag == 0)
        {
            SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请先选择要删除的序号!!','提示')");
            return;
        }
        else if (flag == 1)
        {
            // result begins at 0, so only a non-zero Deletemore return is treated as success; the
            // message reports flag2, the number of checked rows.
            int result=0;
            try
            {
                result = BLL.Deletemore(MyKey);
            }
            catch (Exception ex) {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
            }
            if (result != 0)
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('共有" + flag2.ToString() + "条记录被删除!','提示')");
                // Clears any edit-mode row before bind redraws the grid without the deleted
                // records.
                GridView1.EditIndex = -1;

                bind();
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录删除失败!!','提示')");
                return;
            }
        }
    }
    //绘制GRVIEW
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Styles data rows only, and skips them while the count label reads 0.
        if (e.Row.RowType == DataControlRowType.DataRow && recordcount.Text != "0")
        {
            kk++;//列表样式
            e.Row.Attributes.Add("onmouseover", "l_in(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onmouseout", "l_out(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onclick", "l_in(this," + kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            // Odd kk values take NormalColor and even values take AlterColor, so the first row (kk
            // 2) is AlterColor and the next (kk 3) is NormalColor.
            if (kk % 2 == 1)
                e.Row.Attributes.Add("style", "background-color:" + NormalColor + "");
            else
                e.Row.Attributes.Add("style", "background-color:" + AlterColor + "");
        }
    }
    //分页
    protected void Pager_PageChanged(object sender, System.EventArgs e)
    {
        // Copies the pager's one-based page into page_indexpage; bind clamps it and loads that
        // page.
        page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();//当前页
        bind();
    }
    /// <summary>
    /// 插入数据
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // IsEdit chooses the action: a value other than 1 adds a record from JB_Name, and 1
        // updates the record whose Jid is held in modify.
        string returnStr = "";
        if (IsEdit.Value != "1")
        {
            //执行插入操作
            returnStr = "";//检验
            if (returnStr == "")
            {
                model.JB_Name = JB_Name.Text;

                // A non-zero return from Add means success; the dialog closes on either outcome,
                // but only success rebinds the grid.
                int flag = 0;
                try
                {
                    flag = BLL.Add(model);
                }
                catch (Exception ex)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
                }
                if (flag != 0)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('添加成功!!!','提示');$('#div_win').dialog('close');");
                    bind();
                }
                else
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('添加失败!!!','提示');$('#div_win').dialog('close');");
                }
            }
            else
            {
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + returnStr + "','提示')");
                return;
            }

        }
        else//执行编辑操作
        {
            returnStr = "";
            if (returnStr == "")
            {
                // modify must already hold a numeric Jid set by btnModify_Click, or int.Parse
                // throws.
                model.Jid = int.Parse(modify.Value);
                model.JB_Name = JB_Name.Text;

                int flag = 0;
                try
                {
                    flag = BLL.Update(model);
                }
                catch (Exception ex)
                {
                    SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误','提示')");
                }
                // A failed update, unlike a failed insert, does not close the dialog.
                if (flag != 0)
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
                SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + returnStr + "','提示')");
            }
        }
    }

    /// <summary>
    /// Closes the dialog and unchecks all checkboxes without saving anything.
    /// </summary>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('close');$(':checkbox').attr('checked', '');");
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    { }
    //排序
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The ImgUp and ImgDown markup shows the sort arrow in a header; sorting is skipped when
        // the count label shows no rows.
        string imageUp = SqlDBOperate.FastPaging.ImgUp; ;
        string imageDown = SqlDBOperate.FastPaging.ImgDown;
        if (int.Parse(recordcount.Text) > 0)
        {
            // Disables HTML encoding on bound columns so the arrow markup renders, and strips
            // earlier arrows from every header so only one remains.
            for (int k = 0; k <= ((GridView)sender).Columns.Count - 1; k++)
            {
                if (((GridView)sender).Columns[k].GetType() == typeof(BoundField))
                {
                    ((BoundField)((GridView)sender).Columns[k]).HtmlEncode = false;
                }
                ((GridView)sender).Columns[k].HeaderText = ((GridView)sender).Columns[k].HeaderText.Replace(imageUp, "");
                ((GridView)sender).Columns[k].HeaderText = ((GridView)sender).Columns[k].HeaderText.Replace(imageDown, "");

            }

            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                // One direction value is shared by all columns. It reads Descending when unset, so
                // the first click sorts ascending, and every later click flips it, whichever
                // column is clicked.
                if (e.SortExpression == ((GridView)sender).Columns[i].SortExpression)
                {
                    string sortExpression = e.SortExpression.ToUpper();

                    if (GridViewSortDirection == SortDirection.Ascending)
                    {
                        GridViewSortDirection = SortDirection.Descending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + imageDown;
                        // bind orders the paging query from sort and sort_type, so both are stored
                        // before bindData calls bind.
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "DESC";
                        bindData(sortExpression, "DESC");

                    }
                    else if (GridViewSortDirection == SortDirection.Descending)
                    {
                        GridViewSortDirection = SortDirection.Ascending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + imageUp;

                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "ASC";
                        bindData(sortExpression, "ASC");

                    }
                }
            }
        }
    }
    /// <summary>
    /// The direction lives in ViewState so it survives postbacks; the first read stores Descending.
    /// </summary>
    public SortDirection GridViewSortDirection
    {
        get
        {
            if (ViewState["sortDirection"] == null)
            {
                ViewState["sortDirection"] = SortDirection.Descending;

            }
            return (SortDirection)ViewState["sortDirection"];
        }
        set
        {
            ViewState["sortDirection"] = value;
        }
    }
    /// <summary>
    /// Puts the upper-cased column plus direction into dv.Sort, so NAME with DESC gives NAME DESC,
    /// then calls bind; the query order itself comes from ViewState.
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
}
