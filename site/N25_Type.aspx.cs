/*
 * Lists records of one table in a GridView with server-side paging and column sorting, and adds,
 * edits and deletes rows through a jQuery dialog. bind() counts the rows, computes and clamps the
 * page number, fetches one page with SQL built by PagingHelper and binds it; every handler that
 * changes data or paging ends by calling it. Sort column and direction live in ViewState, so they
 * carry across postbacks and feed bind's ORDER BY. IsEdit and modify are filled by the add or
 * modify buttons, and LinkButton1_Click reads them to choose between insert and update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using SqlDBOperate;
using SOLLAZO_hj_Model;

public partial class _N25_Type : System.Web.UI.Page
{
    SqlServer db = new SqlServer("connStr[N25175_School]");

    /// <summary>
    /// Filled from the selected row by btnModify_Click and from the dialog textbox by
    /// LinkButton1_Click, then passed to the BLL.
    /// </summary>
    N25_Type model = new N25_Type();
    JalbeLio.N25_Type BLL = new JalbeLio.N25_Type();
    /// <summary>
    /// RowDataBound is reattached on every request because event wiring done in code is not kept
    /// between postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        SqlDBOperate.GridviewControl.ResetGridView(GridView1);
        GridView1.RowDataBound += new GridViewRowEventHandler(GridView1_RowDataBound);
        if (!IsPostBack)
        {
            Cyvinia.quanxian.start_index1();

            // bind calls ViewState["sort"].ToString(), which would throw on a missing entry, so
            // the key is set to empty before the first bind.
            ViewState["sort"] = "";
            bind();
        }
        
       
       
    }
    /// <summary>
    /// With 45 records and pagesize 20, 45 % 20 is 5, so pagecount is 45 / 20 + 1 = 3; with 40
    /// records it is exactly 2.
    /// </summary>
    protected void bind()
    {
        
      
        pagesize = 20;

        FastPaging pa = new FastPaging();
        string sqlwhere = "";
       
        string KaoShengXinXi = "select count(Lid) as TopicID  from N25_Type " + sqlwhere;
        recordnum = int.Parse(pa.GetrecordCount(KaoShengXinXi));

     

        recordcount.Text = recordnum.ToString();
        // Panel1 is hidden when there are no records.
        if (recordnum == 0)
        {
            page_count.Text = "1";
            Panel1.Visible = false;
        }
        else
        {
            Panel1.Visible = true;
        }
        if (recordnum % pagesize == 0)
        {
            pagecount = recordnum / pagesize;
        }
        else
        {
            pagecount = recordnum / pagesize + 1;
        }
        page_count.Text = Convert.ToString(pagecount);
        // The requested page is clamped into 1..pagecount. With zero records pagecount is 0, so
        // the index is first lowered to 0 and then raised to 1.
        if (int.Parse(page_indexpage.Text) > pagecount)
        {
            page_indexpage.Text = pagecount.ToString();
        }
        if (int.Parse(page_indexpage.Text) < 1)
        {
            page_indexpage.Text = "1";
        }
        // pageIndex is zero-based and is shown in lb_pageid; the paging SQL and the pager control
        // get the one-based number.
        pageIndex = int.Parse(page_indexpage.Text) - 1;
        lb_pageid.Text = pageIndex.ToString();
        string sqlstr;

        // An empty sort key means newest first by Lid. Otherwise the column and direction saved by
        // GridView1_Sorting are joined into the ORDER BY.
        if (ViewState["sort"].ToString() == "")
        {
            sqlstr = PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_Type" + sqlwhere + "", "Lid DESC");
        }
        else
        {
            sqlstr = PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_Type" + sqlwhere + "", ViewState["sort"].ToString() + " " + ViewState["sort_type"].ToString());
        }
        DataSet da = new DataSet();
        da = SqlHelper.ExecuteDataset(SqlHelper.Getconnstr(), CommandType.Text, sqlstr);
        // dv is replaced on every bind, so a Sort set on it beforehand does not reach the grid;
        // the SQL ordering does.
        dv = new DataView(da.Tables[0]);
        
        // An empty result goes through GridviewControl.GridViewDataBind and returns before the
        // pager is updated.
        if (recordnum == 0)
        {
            SqlDBOperate.GridviewControl.GridViewDataBind(GridView1, da.Tables[0]);
            return;
        }
        
        GridView1.DataSource = da;
       
        GridView1.DataBind();

      




        PagerButtom.RecordCount = recordnum;
        PagerButtom.PageSize = pagesize;
        PagerButtom.CurrentPageIndex = int.Parse(page_indexpage.Text);

        
   
    }

   

   

    /// <summary>
    /// Sets IsEdit to "0" so the save button inserts. It clears the name box, opens the dialog and
    /// unticks every checkbox on the page.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)   //添加
    {
        IsEdit.Value = "0";
        LB_Name.Text ="";
       
        FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('open');$(':checkbox').attr('checked', '');");

    }
    /// <summary>
    /// k ends as 0 when no row is ticked, 1 for exactly one, and 2 when a second is found. With two
    /// ticked rows, modify and LB_Name hold the second row's values, an alert is shown and the
    /// dialog stays closed.
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        int k = 0;
        int chknum = 0;
        IsEdit.Value = "1";
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hfid = (HiddenField)GridView1.Rows[i].FindControl("Lid");
            if (chk != null && hfid != null && chk.Checked)
            {
                modify.Value = hfid.Value;



                // modify keeps the Lid in a hidden field so the later save postback knows which
                // record to update.
                model = BLL.GetModel(int.Parse(modify.Value));




                LB_Name.Text = model.LB_Name;




                k = 1;
                chknum = chknum + 1;
                if (chknum > 1)
                {
                    k = 2;
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请不要多选','提示')");

                    bind();
                    break;

                }

            }
        }
        if (k == 0)
        {
            FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请选择修改项目','提示')");
            return;
        }
        if (k == 1)
        {
            FastPaging.ExeScript(this.Page, UpdatePanel1, "$('#div_win').dialog('open');");
        }


    }

    /// <summary>
    /// Gathers the Lid of every ticked row and deletes them in one Deletemore call. The success
    /// alert reports num, the number of ticked rows.
    /// </summary>
    protected void LinkButton6_Click(object sender, EventArgs e) //删除
    {

        string keyvalue;
        var chknum = 0;
        int num = 0;
        List<int> LidList = new List<int>();
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[i].FindControl("checkbox1");
            HiddenField hfid = (HiddenField)GridView1.Rows[i].FindControl("Lid");
            if (chk != null && hfid != null && chk.Checked)
            {
                keyvalue = hfid.Value.ToString();
                LidList.Add(int.Parse(keyvalue));


                chknum = 1;
                num = num + 1;

            }
        }
        if (chknum == 0)
        {
            FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请先选择要删除的序号!!','提示')");
            return;
        }
        if (chknum == 1)
        {
            int msg = 0;
            try
            {

                msg = BLL.Deletemore(LidList);
            }
            catch (Exception)
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
             

            }
            if (msg != 0)
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('共有" + num.ToString() + "条记录被删除!','提示')");
                GridView1.EditIndex = -1;
                bind();

            }
            else
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录删除失败!!','提示')");
                
            }
        }

    }

    /// <summary>
    /// kk starts at 1 on each request and is raised before use. The first data row gets 2, which is
    /// even, so it takes AlterColor; the second gets 3 and takes NormalColor.
    /// </summary>
    int kk = 1;
    private string NormalColor = "#fff";
    private string AlterColor = "#eee";
    private string HoverColor = "#bce774";
    private string SelectColor = "#ffff99";

    /// <summary>
    /// Each data row gets l_in/l_out handlers carrying its kk number and the four colours for
    /// hover, click and alternating backgrounds. The check on recordcount being "0" skips this when
    /// the table is empty.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow && recordcount.Text != "0")
        {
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

  


    /// <summary>
    /// Copies the pager's one-based page into page_indexpage, where bind reads and clamps it.
    /// </summary>
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();

        bind();
    }

    ///添加//
    protected void LinkButton1_Click(object sender, EventArgs e)
    {

        // IsEdit "1" comes from btnModify_Click and selects update; any other value inserts. tishi
        // holds a validation message; it stays empty here, so the save always runs.
        if (IsEdit.Value != "1")
        {
            string tishi = "";

            if (tishi == "")
            {
               model.LB_Name = LB_Name.Text;
                int msg = 0;
                try
                {
                    msg = BLL.Add(model);
                }
                catch (Exception)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
               

                }
                if (msg != 0)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('添加成功!!!','提示');$('#div_win').dialog('close');");
                    bind();
                }
                else
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('添加失败!!!','提示');$('#div_win').dialog('close');");
                    
                }


            }
            else
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + tishi + "','提示')");
                

            }
        }
        else
        {
            string tishi = "";
            if (tishi == "")
            {
                // modify.Value must hold the Lid stored by btnModify_Click, or int.Parse throws.
                model.Lid = int.Parse(modify.Value);
                model.LB_Name = LB_Name.Text;

                int msg = 0;
                try
                {
                    msg = BLL.Update(model);
                }
                catch (Exception)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误','提示')");
                }
                if (msg != 0)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录修改成功!!','提示');$('#div_win').dialog('close');");
                    bind();

                }
                else
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录修改失败','提示')");

                }
            }
            else
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + tishi + "','提示')");
             

            }

        }
    }

    ///清空//
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        // Closes the dialog and unticks every checkbox without saving.
        FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('close');$(':checkbox').attr('checked', '');");
       
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }

    


    #region//排序
    //排序
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // First strips both arrow images from every header, then appends one to the clicked
        // column. HtmlEncode is turned off on bound fields so the image markup in header text
        // renders.
        string upimg = FastPaging.ImgUp;
        string downimg = FastPaging.ImgDown;
        if (int.Parse(recordcount.Text) > 0)
        {
            for (int j = 0; j <= ((GridView)sender).Columns.Count - 1; j++)
            {
                if (((GridView)sender).Columns[j].GetType() == typeof(BoundField))
                {
                    ((BoundField)((GridView)sender).Columns[j]).HtmlEncode = false;
                }
                ((GridView)sender).Columns[j].HeaderText = ((GridView)sender).Columns[j].HeaderText.Replace(upimg, "");
                ((GridView)sender).Columns[j].HeaderText = ((GridView)sender).Columns[j].HeaderText.Replace(downimg, "");
            }
            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                if (e.SortExpression == ((GridView)sender).Columns[i].SortExpression)
                {
                    string argument = e.SortExpression.ToUpper();

                    // The stored direction is flipped and the new one is used. It defaults to
                    // Descending, so the first click on a column sorts ASC, the next DESC, and so
                    // on. The direction is shared by all columns.
                    if (GridViewSortDirection == SortDirection.Ascending)
                    {
                        this.GridViewSortDirection = SortDirection.Descending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + downimg;
                        // These ViewState values are what bind reads to build its ORDER BY.
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "DESC";
                        


                        bindData(argument, "DESC");

                    }
                    else if (GridViewSortDirection == SortDirection.Descending)
                    {
                        this.GridViewSortDirection = SortDirection.Ascending;
                        ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText + upimg;
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "ASC";
                        
                        bindData(argument, "ASC");

                    }
                }

            }
        }
    }


    /// <summary>
    /// Kept in ViewState so the last direction survives postbacks; Descending is stored on first
    /// read when none exists.
    /// </summary>
    public SortDirection GridViewSortDirection
    {
        get
        {
            if (ViewState["sortDirection"] == null)
                ViewState["sortDirection"] = System.Web.UI.WebControls.SortDirection.Descending;

            return (SortDirection)ViewState["sortDirection"];
        }
        set { ViewState["sortDirection"] = value; }
    }

    /// <summary>
    /// Sets dv.Sort and then calls bind, which rebuilds dv and applies the ViewState sort in SQL.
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
    /// Static, so one value is shared by every request in the application; bind sets pagesize to 20
    /// each time.
    /// </summary>
    private static int pagesize = 0;
    private static int pagecount = 0;
    /// <summary>
    /// 索引
    /// </summary>
    private int pageIndex = 0;
    /// <summary>
    /// Backed by a static field, so one DataView is shared by all requests in the process.
    /// </summary>
    public static DataView dv
    {
        get { return dvValue; }
        set { dvValue = value; }
    }

    private static DataView dvValue = new DataView();

    private int k = 0;
    private int recordnum = 0;    //初始化数据总条数
    #endregion







  
}
