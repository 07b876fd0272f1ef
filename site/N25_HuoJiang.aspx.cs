/*
 * Lists, filters, pages, sorts, adds, edits, deletes and approves rows of the N25_HuoJiang table
 * on one page. The grid, pager and modal form live in UpdatePanels. Every change that alters the
 * listed rows ends by calling bind, which rebuilds both the count and the page query from the
 * current filter controls and the stored user id and type. Page state that must survive postbacks
 * sits in ViewState and hidden fields: user id and type, sort column and direction, edit mode
 * (IsEdit) and the edited row id (modify). Client feedback is sent as jQuery script through
 * FastPaging.ExeScript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;
using SqlDBOperate;
using SOLLAZO_hj_Model;
using JalbeLio;
using Cyvinia;
public partial class _N25_HuoJiang : System.Web.UI.Page
{
    #region //属性声明

    //数据库对象
    SqlDBOperate.SqlServer db = new SqlDBOperate.SqlServer("connStr[N25175_School]");
    //实例化列表model
    static DataView dvValue = new DataView();
    //实例化model
    SOLLAZO_hj_Model.N25_HuoJiang model = new SOLLAZO_hj_Model.N25_HuoJiang();
    //实例化BLL
    JalbeLio.N25_HuoJiang BLL = new JalbeLio.N25_HuoJiang();
    //实例化取权限公用类
    Cyvinia.quanxian ff = new Cyvinia.quanxian();
    #endregion

    #region 定义变量
    /// <summary>
    /// Row counter for alternating colours; it is an instance field, so it restarts at 1 for each
    /// request and is incremented before the first data row is styled.
    /// </summary>
    int kk = 1;//行色交替用

    //分页用
    private static int pagesize;
    /// <summary>
    /// Static, so pagesize and pagecount are held once for the page class rather than per request;
    /// bind reassigns both on every call.
    /// </summary>
    private static int pagecount;
    /// <summary>
    /// Zero-based page index derived in bind from the one-based text in page_indexpage.
    /// </summary>
    private int pageIndex;
    /// <summary>
    /// Total matching rows from the count query; bind sets it before paging is computed.
    /// </summary>
    private int recordnum;

    //定义行色
    private string NormalColor = "#fff";
    /// <summary>
    /// These four colours are passed as string arguments to the client-side l_in and l_out handlers
    /// and used for the inline background style.
    /// </summary>
    private string AlterColor = "#eee";
    private string HoverColor = "#bce774";
    private string SelectColor = "#ffff99";
    #endregion

    /// <summary>
    /// Resets the grid and attaches the row handler on every request, because handlers added in
    /// code do not persist across postbacks; the rest runs only on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //每次初始化GridView
        GridviewControl.ResetGridView(GridView1);//列表控件预设
        //注册绑定事件
        GridView1.RowDataBound += new GridViewRowEventHandler(GridView1_RowDataBound);

        if (!IsPostBack)
        {
            // Static call on the quanxian class, made before the user and lists are read.
            quanxian.start_index1();

              //定义账号编号及账号类型
            GetUser gettr = new GetUser();
            // Storing the user id and type in ViewState lets later postbacks pass them to the list
            // fillers and the query builder without building GetUser again.
            ViewState["userid"] = gettr._UserId;
            ViewState["type"] = gettr._UserType;
            // An empty sort tells bind to use the default HJ_id DESC order until a column header
            // is clicked.
            ViewState["sort"] = "";
            
            // The form's department list is filled for this user id and type, while DropDownList1
            // in the filter bar gets every department.
            ff.dlist_DEP(HJ_Dep, ViewState["userid"].ToString(), ViewState["type"].ToString());
            ff.dlist_DEP_all(DropDownList1);
            ff.dlist_type(HJ_Typeid);
            ff.dlist_JiBie(HJ_JBid);
            ff.dlist_Dengji(HJ_DJid);

            // The filter bar's category, level and grade lists use the same fillers as the form
            // lists above.
            ff.dlist_type(leibie);
            ff.dlist_JiBie(jibie);
            ff.dlist_Dengji(dengji);

            // First load shows page 1 with the default order.
            bind();//绑定数据
        }
    }


    #region 常用方法
    /// <summary>
    /// Rebuilds the grid: counts matching rows, clamps the requested page, builds a paged query
    /// with the current sort and binds it. Every handler that changes data or paging calls it.
    /// </summary>
    protected void bind()
    {
        // Page size is fixed at 20 on every bind.
        pagesize = 20;
        FastPaging fp = new FastPaging();
        string sqltext = "";


        // The filter text comes from the search controls plus user id and type; the same text is
        // appended to the count query and the page query so the count and the listed rows agree.
        sqltext = quanxian.GetSql_N25_HuoJiang(DropDownList1.SelectedValue,DropDownList2.SelectedValue,
            leibie.SelectedValue, jibie.SelectedValue, dengji.SelectedValue,
            TextBox1.Text,TextBox2.Text,check.SelectedValue,
           time1.Text, time2.Text, ViewState["userid"].ToString() ,ViewState["type"].ToString());

        string sqlcount = "select count(HJ_id) as TopicID  from N25_HuoJiang " + sqltext ;

        // GetrecordCount returns text, so it is parsed; recordcount.Text is also read later by
        // RowDataBound and Sorting to detect an empty list.
        recordnum = Int32.Parse(fp.GetrecordCount(sqlcount));//总条数
        recordcount.Text = recordnum.ToString();

        // Hides Panel1 when nothing matches and shows it otherwise.
        if (recordnum == 0)
        {
            page_count.Text = "1";

            Panel1.Visible = false;
        }
        else
        {
            Panel1.Visible = true;
        }

        // Ceiling division, for example 45 rows at 20 per page give 45/20+1 = 3 pages and 40 rows
        // give exactly 2.
        if (recordnum % pagesize == 0)
        {
            pagecount = recordnum / pagesize;
        }
        else
        {
            pagecount = recordnum / pagesize + 1;
        }

        page_count.Text = System.Convert.ToString(pagecount);//赋值总页数数

        // Clamping keeps a stale page number valid after filtering or deleting, for example page 3
        // with only 2 pages becomes 2.
        if (Int32.Parse(page_indexpage.Text) > pagecount) //如果查过总页数
        {
            page_indexpage.Text = pagecount.ToString();
        }

        // With zero rows pagecount is 0, so the page text is first set to 0 and then raised back
        // to 1 here, giving pageIndex 0.
        if (Int32.Parse(page_indexpage.Text) < 1) //判断当前页数如果小于1
        {
            page_indexpage.Text = "1";
        }
        // Converts the one-based page text to a zero-based index; CreatePagingSql below receives
        // pageIndex + 1 again.
        pageIndex = Int32.Parse(page_indexpage.Text) - 1;//赋值当前页

        lb_pageid.Text = pageIndex.ToString();//绑定页数

        string strexec;

        // No sort chosen uses HJ_id DESC; otherwise the column and ASC/DESC stored by
        // GridView1_Sorting are used, and both keys must be set together.
        if (ViewState["sort"].ToString() == "")
        {
            strexec = PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1,
                   "select *,YeaName+TerName as ter  from  N25_HuoJiang " +
                    " left join N25_Basic_Department on DepId=HJ_Dep " +
                    " left join N25_Teachar_Basic on TeaId=HJ_Teaid " +
                   " left join N25_Type on Lid=HJ_Typeid " +
                    " left join N25_JiBie on Jid=HJ_JBid " +
                    " left join N25_DengJi on Did=HJ_DJid " +
                    " left join N25_Basic_Term on TerId=HJ_Terid " +
                    " left join N25_Basic_Year on YeaId=TerYeaId "
                    + sqltext, "HJ_id DESC");
        }
        else
        {
                // Same joins as the default branch; only the order expression differs.
                strexec = PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1,
                 "select *,YeaName+TerName as ter from  N25_HuoJiang " +
                    " left join N25_Basic_Department on DepId=HJ_Dep " +
                    " left join N25_Teachar_Basic on TeaId=HJ_Teaid " +
                   " left join N25_Type on Lid=HJ_Typeid " +
                    " left join N25_JiBie on Jid=HJ_JBid " +
                    " left join N25_DengJi on Did=HJ_DJid " +
                    " left join N25_Basic_Term on TerId=HJ_Terid " +
                    " left join N25_Basic_Year on YeaId=TerYeaId "
                    + sqltext, ViewState["sort"].ToString() + " " + ViewState["sort_type"].ToString());
        }

 
        DataSet ds = new DataSet();
        ds = SqlHelper.ExecuteDataset(SqlHelper.Getconnstr(), CommandType.Text, strexec);
        // Replaces the shared static DataView with a view of the freshly loaded page.
        dv = new DataView(ds.Tables[0]);
        //绑定数据
        if (recordnum == 0)
        {
            // An empty result goes through GridviewControl.GridViewDataBind and leaves the pager
            // untouched.
            GridviewControl.GridViewDataBind(GridView1, ds.Tables[0]);
        }
        else
        {
            GridView1.DataSource = ds;
            GridView1.DataBind();
            //绑定自定义分页
            PagerButtom.RecordCount = recordnum; //设置总记录数
            PagerButtom.PageSize = pagesize; //设置每页显示的记录数
            PagerButtom.CurrentPageIndex = Int32.Parse(page_indexpage.Text); //设置当前页索引
        }
    }
    #endregion


    #region 常用按扭移动，上下左右页面跳转

    /**/
    /// <summary>
    /// 添加前先清空表单
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
       
        // IsEdit 0 makes LinkButton1_Click insert a new record instead of updating one.
        IsEdit.Value = "0";//添加
        // Clears the form fields before opening the dialog; the script also unchecks every
        // checkbox on the page.
        HJ_Teaid.SelectedIndex = -1;
        HJ_Dep.SelectedIndex = -1;
        HJ_Name.Text = "";
        HJ_from.Text = "";
        HJ_Typeid.Text = "";
        HJ_JBid.Text = "";
        HJ_DJid.Text = "";
        HJ_Time.Text = "";
        HJ_BK.Text = "";
        FastPaging.ExeScript(this.Page, this.UpdatePanel2, "$('#div_win').dialog('open');$(':checkbox').attr('checked', '');");
    }

    /**/
    /// <summary>
    /// 修改项目
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // strnum ends as 0 when nothing is checked, 1 for exactly one checked row, and 2 when a
        // second checked row is found.
        int strnum = 0;
        int choice = 0;
        IsEdit.Value = "1"; //赋值为修改状态
        for (int i = 0; i < this.GridView1.Rows.Count; i++)
        {
            CheckBox cbSelected = (CheckBox)this.GridView1.Rows[i].FindControl("checkbox1");
            HiddenField txtProductId = (HiddenField)this.GridView1.Rows[i].FindControl("HJ_id");
            if (cbSelected != null && txtProductId != null && cbSelected.Checked)
            {
                // The row id is kept in the hidden modify field so LinkButton1_Click can update
                // that record on a later postback.
                modify.Value = txtProductId.Value;//赋值当前列的编号
                model = BLL.GetModel(Int32.Parse(modify.Value));
                // The department is set and the teacher list refilled for it before the teacher is
                // selected, so the stored teacher value is present in the list.
                HJ_Dep.SelectedValue = model.HJ_Dep.ToString();
                ff.dlist_dep_tea(HJ_Teaid, HJ_Dep.SelectedValue, ViewState["userid"].ToString(),ViewState["type"].ToString());

                HJ_Teaid.SelectedValue = model.HJ_Teaid.ToString();
                HJ_Name.Text = model.HJ_Name;
                HJ_from.Text= model.HJ_from;
                HJ_Typeid.Text= model.HJ_Typeid.ToString();
                HJ_JBid.Text= model.HJ_JBid.ToString();
                HJ_DJid.Text= model.HJ_DJid.ToString();
                // The date is written as yyyy-MM-dd, which DateTime.Parse reads back when the form
                // is saved.
                HJ_Time.Text = model.HJ_Time.ToString("yyyy-MM-dd");
                HJ_BK.Text = model.HJ_BK;

                strnum = 1;
                choice = choice + 1;
                // A second checked row stops the loop with an alert and a rebind, and strnum 2
                // keeps the edit dialog closed.
                if (choice > 1)
                {
                    strnum = 2;
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请不要多选','提示')");
                    this.bind();
                    break;
                }
            }
        }
        if (strnum == 0)
        {
            FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请选择修改项目','提示')");
        }
        else if (strnum == 1)
        {
            FastPaging.ExeScript(this.Page, this.UpdatePanel1, "$('#div_win').dialog('open');");
        }
    }

    /**/
    /// <summary>
    /// 删除选中记录
    /// </summary>
    protected void LinkButton6_Click(object sender, EventArgs e)
    {
        // Collects the ids of every checked row, then deletes them in one BLL.Deletemore call.
        string strnum;
        int choice = 0;
        int strcount = 0;
        List<int> values = new List<int>();
        for (int i = 0; i < this.GridView1.Rows.Count; i++)
        {
            CheckBox cbSelected = (CheckBox)this.GridView1.Rows[i].FindControl("checkbox1");
            HiddenField txtProductId = (HiddenField)this.GridView1.Rows[i].FindControl("HJ_id");
            if (cbSelected != null && txtProductId != null && cbSelected.Checked)
            {
                strnum = txtProductId.Value.ToString();
                values.Add(Int32.Parse(strnum));
                choice = 1;
                strcount = strcount + 1;
            }
        }

        // choice is only ever 0 or 1, so it just records whether any row was checked, while
        // strcount holds how many.
        if (choice == 0)
        {
            FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请先选择要删除的序号!!','提示')");
            return;
        }
        else if (choice == 1)
        {
            int back = 0;
            try
            {
                // If Deletemore throws, back stays 0, so the failure alert below follows the
                // system-error alert.
                back = BLL.Deletemore(values);
            }
            catch (Exception)
            {
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误!!','提示')");
            }
            if (back != 0)
            {
                // The message reports the count of checked rows, not the value returned by
                // Deletemore.
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('共有" + strcount.ToString() + "条记录被删除!','提示')");

                GridView1.EditIndex = -1;//退出编辑状态
                this.bind();
            }
            else
            {
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('记录删除失败!!','提示')");
            }
        }
    }

    #endregion
    #region 列表式页面方法

    /**/
    /// <summary>
    /// 行绑定事件,行换色
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Skips header, footer and pager rows and the placeholder row shown when the count is
        // zero.
        if (e.Row.RowType == DataControlRowType.DataRow && recordcount.Text != "0")
        {
            kk++;//变量累计

            //只审核未审核数据
            if (ViewState["type"].ToString() == "2")
            {
                // For user type 2, rows whose HJ_Check is 1 get a disabled checkbox, so they
                // cannot be picked for edit, delete or approval.
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                if (rowView["HJ_Check"].ToString() == "1")
                {
                    CheckBox aa = (CheckBox)e.Row.FindControl("checkbox1");
                    aa.Enabled = false;
                }
            }



            //Define the JavaScript function which invokes a client-side mouse events          
            e.Row.Attributes.Add("onmouseover", "l_in(this," + kk
                                                      + ",'" + NormalColor + "'"
                                                      + ",'" + AlterColor + "'"
                                                      + ",'" + HoverColor + "'"
                                                      + ",'" + SelectColor + "')");
            // Each handler receives the row counter and all four colours, so the client script can
            // restore the row's own stripe colour on mouse out.
            e.Row.Attributes.Add("onmouseout", "l_out(this," + kk
                                                      + ",'" + NormalColor + "'"
                                                      + ",'" + AlterColor + "'"
                                                      + ",'" + HoverColor + "'"
                                                      + ",'" + SelectColor + "')");
            // A click calls the same l_in function as mouse over.
            e.Row.Attributes.Add("onclick", "l_in(this," + kk
                                                           + ",'" + NormalColor + "'"
                                                           + ",'" + AlterColor + "'"
                                                           + ",'" + HoverColor + "'"
                                                           + ",'" + SelectColor + "')");
            //Change the row color when you place the cursor
            if (kk % 2 == 1)
            {
                // Odd counters get the normal colour and even ones the alternate; since kk is 2 on
                // the first data row, that row starts with #eee.
                e.Row.Attributes.Add("style", "background-color:" + NormalColor + "");
            }
            if (kk % 2 == 0)
            {
                e.Row.Attributes.Add("style", "background-color:" + AlterColor + "");
            }
        }
    }


    /**/
    /// <summary>
    /// 自定义分页每页变化时重新绑定
    /// </summary>
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // Copies the pager's one-based index into page_indexpage, which bind reads and clamps.
        page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();//当前页
        this.bind();
    }

    #endregion

    /**/
    /// <summary>
    /// 获奖记录添加或修改
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // IsEdit 1 (set by btnModify_Click) updates the record whose id is in modify; any other
        // value inserts a new one.
        if (IsEdit.Value != "1")
        {
            // Each empty field adds one message line joined by </br>, and all lines are shown
            // together in one alert.
            string strback = "";
            if (HJ_Dep.SelectedValue == "")
            {
                strback = strback + "请选择部门!!" + "</br>";
            }
            if (HJ_Teaid.SelectedValue == "")
            {
                strback = strback + "请选择获奖教师!!" + "</br>";
            }
            if (HJ_Typeid.SelectedValue == "")
            {
                strback = strback + "请选择获奖类别!!" + "</br>";
            }
            if (HJ_JBid.SelectedValue == "")
            {
                strback = strback + "请选择获奖级别!!" + "</br>";
            }
            if (HJ_DJid.SelectedValue == "")
            {
                strback = strback + "请选择等级!!" + "</br>";
            }
            if (HJ_Name.Text.Trim() == "")
            {
                strback = strback + "请输入获奖名称!!" + "</br>";
            }
            if (HJ_from.Text == "")
            {
                strback = strback + "请输入颁奖单位名称!!" + "</br>";
            }
            if (HJ_Time.Text == "")
            {
                strback = strback + "请选择获奖日期!!" + "</br>";
            }

            // The parsing below runs only after every required field passed the checks above.
            if (strback == "")
            {
                //获奖实体赋值
                model.HJ_Teaid =int.Parse( HJ_Teaid.SelectedValue);
                model.HJ_Dep = int.Parse(HJ_Dep.SelectedValue);
                model.HJ_Name =HJ_Name.Text;
                model.HJ_from =HJ_from.Text;
                // On these drop-downs Text returns the selected value.
                model.HJ_Typeid =int.Parse( HJ_Typeid.Text);
                model.HJ_JBid = int.Parse(HJ_JBid.Text);
                model.HJ_DJid = int.Parse(HJ_DJid.Text);
                model.HJ_Time = DateTime.Parse(HJ_Time.Text);
                model.HJ_BK = HJ_BK.Text;
                // New records start with HJ_Check 0, and the record also gets its term id from
                // quanxian.get_terid.
                model.HJ_Check = 0;
                model.HJ_Terid = Int32.Parse(quanxian.get_terid());


                int back = 0;
                try
                {
                    // If Add throws, back stays 0, so the add-failed alert follows the
                    // system-error alert.
                    back = BLL.Add(model);
                }
                catch (Exception)
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误!!','提示')");
                    
                }
                if (back != 0)
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('添加成功!!!','提示');$('#div_win').dialog('close');");
                    this.bind();
                }
                else
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('添加失败!!!','提示');$('#div_win').dialog('close');");
                }
            }
            else
            {
                // Validation messages are shown and the dialog stays open so the user can correct
                // the form.
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('" + strback + "','提示')");
            }
        }
        else
        {
            // The checks match the add branch, so both modes require the same fields.
            string strback = "";
            if (HJ_Dep.SelectedValue == "")
            {
                strback = strback + "请选择部门!!" + "</br>";
            }
            if (HJ_Teaid.SelectedValue == "")
            {
                strback = strback + "请选择获奖教师!!" + "</br>";
            }
            if (HJ_Typeid.SelectedValue == "")
            {
                strback = strback + "请选择获奖类别!!" + "</br>";
            }
            if (HJ_JBid.SelectedValue == "")
            {
                strback = strback + "请选择获奖级别!!" + "</br>";
            }
            if (HJ_DJid.SelectedValue == "")
            {
                strback = strback + "请选择等级!!" + "</br>";
            }
            if (HJ_Name.Text.Trim() == "")
            {
                strback = strback + "请输入获奖名称!!" + "</br>";
            }
            if (HJ_from.Text == "")
            {
                strback = strback + "请输入颁奖单位名称!!" + "</br>";
            }
            if (HJ_Time.Text == "")
            {
                strback = strback + "请选择获奖日期!!" + "</br>";
            }

            if (strback == "")
            {
                //更新获奖信息

                model.HJ_id = int.Parse(modify.Value);
                model.HJ_Teaid = int.Parse(HJ_Teaid.SelectedValue);
                model.HJ_Dep = int.Parse(HJ_Dep.SelectedValue);
                model.HJ_Name = HJ_Name.Text;
                model.HJ_from = HJ_from.Text;
                model.HJ_Typeid = int.Parse(HJ_Typeid.Text);
                model.HJ_JBid = int.Parse(HJ_JBid.Text);
                model.HJ_DJid = int.Parse(HJ_DJid.Text);
                model.HJ_Time = DateTime.Parse(HJ_Time.Text);
                model.HJ_BK = HJ_BK.Text;
                // Saving an edit sets HJ_Check back to 0, so an approved record returns to the
                // unapproved state.
                model.HJ_Check = 0;

                int back = 0;
                try
                {
                    // If Update throws, back stays 0 and the failure alert follows the
                    // system-error alert.
                    back = BLL.Update(model);
                }
                catch (Exception)
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误','提示')");
                }
                if (back != 0)
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('记录修改成功!!','提示');$('#div_win').dialog('close');");

                    this.bind();
                }
                else
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('记录修改失败','提示')");
                }
            }
            else
            {
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('" + strback + "','提示')");
            }
        }
    }
    /// <summary>
    /// Cancel closes the dialog and unchecks every checkbox on the page.
    /// </summary>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        FastPaging.ExeScript(this.Page, this.UpdatePanel2, "$('#div_win').dialog('close');$(':checkbox').attr('checked', '');");
    }

    #region  //列表排序
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }


    /// <summary>
    /// Removes the arrow images from every header, then toggles the page-wide direction for the
    /// clicked column, marks its header and rebinds.
    /// </summary>
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string AscImg = FastPaging.ImgUp;
        string DescImg = FastPaging.ImgDown;
        // Sorting is ignored while the list is empty.
        if (Int32.Parse(recordcount.Text) > 0)
        {
            // First pass: strips any previous arrow image from every column header so only the
            // clicked column ends up marked.
            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                if (((GridView)sender).Columns[i].GetType() == (typeof(BoundField)))
                {
                    ((System.Web.UI.WebControls.BoundField)(((GridView)sender).Columns[i])).HtmlEncode = false;
                }
                ((GridView)sender).Columns[i].HeaderText =
                    ((GridView)sender).Columns[i].HeaderText.Replace(AscImg, "");
                ((GridView)sender).Columns[i].HeaderText =
                    ((GridView)sender).Columns[i].HeaderText.Replace(DescImg, "");
            }

            // The direction is one page-wide value rather than one per column; since it defaults
            // to Descending, the first click sorts ascending and each later click on any column
            // flips it.
            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                if (e.SortExpression == ((GridView)sender).Columns[i].SortExpression)
                {
                    string bb = e.SortExpression.ToUpper();
                    if (this.GridViewSortDirection == SortDirection.Ascending)
                    {
                        GridViewSortDirection = SortDirection.Descending;
                        ((GridView)sender).Columns[i].HeaderText =
                            ((GridView)sender).Columns[i].HeaderText + DescImg;
                        // Both sort keys are saved before rebinding because bind reads them to
                        // build the ORDER BY of the paged query.
                        ViewState["sort"] = e.SortExpression.ToString();
                        ViewState["sort_type"] = "DESC";
                        bindData(bb, "DESC");
                    }
                    else if (GridViewSortDirection == SortDirection.Descending)
                    {
                        GridViewSortDirection = SortDirection.Ascending;
                        ((GridView)sender).Columns[i].HeaderText =
                            ((GridView)sender).Columns[i].HeaderText + AscImg;
                        ViewState["sort"] = e.SortExpression.ToString();
                        ViewState["sort_type"] = "ASC";
                        bindData(bb, "ASC");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stored in ViewState so the toggle survives postbacks; it starts as Descending when not yet
    /// set.
    /// </summary>
    public SortDirection GridViewSortDirection
    {
        get
        {
            if (this.ViewState["sortDirection"] == null)
            {
                this.ViewState["sortDirection"] = SortDirection.Descending;
            }
            return (SortDirection)this.ViewState["sortDirection"];
        }
        set { this.ViewState["sortDirection"] = value; }
    }
    /// <summary>
    /// Applies the expression and direction to the shared DataView, then calls bind; the rows the
    /// grid shows are ordered by the ViewState sort keys bind reads, and bind also replaces dv with
    /// a new view.
    /// </summary>
    protected void bindData(string sortExpression, string sortDirection)
    {
        dv.Sort = sortExpression;
        if (sortDirection != String.Empty)
        {
            dv.Sort = sortExpression + " " + sortDirection;
        }
        bind();
    }

    /// <summary>
    /// Static, so one DataView is shared by every instance of this page.
    /// </summary>
    public static DataView dv
    {
        get { return dvValue; }
        set { dvValue = value; }
    }
    #endregion

    /// <summary>
    /// Refills the form's teacher list for the chosen department, limited by the stored user id and
    /// type; an empty choice leaves the list unchanged.
    /// </summary>
    protected void HJ_Dep_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (HJ_Dep.SelectedValue != "")
        {
            ff.dlist_dep_tea(HJ_Teaid, HJ_Dep.SelectedValue, ViewState["userid"].ToString(),
                ViewState["type"].ToString());
        }
    }
    /// <summary>
    /// Sets HJ_Check to 1 for every checked row in one UPDATE.
    /// </summary>
    protected void btn_check_Click(object sender, EventArgs e)
    {
        string strnum; int choice = 0; int strcount = 0;
        List<int> values = new List<int>();
        string da ="";
        for (int i = 0; i < this.GridView1.Rows.Count; i++)
        {
            CheckBox cbSelected = (CheckBox)this.GridView1.Rows[i].FindControl("checkbox1");
            HiddenField txtProductId = (HiddenField)this.GridView1.Rows[i].FindControl("HJ_id");
            if (cbSelected != null && txtProductId != null && cbSelected.Checked)
            {
                strnum = txtProductId.Value.ToString();
                values.Add(Int32.Parse(strnum));
                 // Ids are gathered as text with a trailing comma, for example 5,9, and the comma
                 // is removed below to form the IN list.
                 da = da +strnum.ToString()+",";
                choice = 1;
                strcount = strcount + 1;
            }
        }
            if (choice == 0)
            {
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请先选择要审核的序号!!','提示')");
                return;
            }
            else if (choice == 1)
            {
                // back starts true and keeps that value if ExecuteSql throws, which leads to the
                // failure alert after the system-error alert.
                bool back = true;
                try
                {

                    back = db.ExecuteSql("update N25_HuoJiang set HJ_Check=1 where HJ_id in ("
                        + da.Substring(0, da.Length - 1) + ")");
                }
                catch (Exception)
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误!!','提示')");
                }
                if (back == false)
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('审核成功!!','提示')");

                    GridView1.EditIndex = -1;//退出编辑状态
                    this.bind();
                }
                else
                {
                    FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('审核失败!!','提示')");
                }
            }
    }
    /// <summary>
    /// Same selection and update flow as btn_check_Click, but sets HJ_Check back to 0.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        string strnum; int choice = 0; int strcount = 0;
        List<int> values = new List<int>();
        string da = "";
        for (int i = 0; i < this.GridView1.Rows.Count; i++)
        {
            CheckBox cbSelected = (CheckBox)this.GridView1.Rows[i].FindControl("checkbox1");
            HiddenField txtProductId = (HiddenField)this.GridView1.Rows[i].FindControl("HJ_id");
            if (cbSelected != null && txtProductId != null && cbSelected.Checked)
            {
                strnum = txtProductId.Value.ToString();
                values.Add(Int32.Parse(strnum));
                da = da + strnum.ToString() + ",";
                choice = 1;
                strcount = strcount + 1;
            }
        }
        if (choice == 0)
        {
            FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('请先选择要审核的序号!!','提示')");
            return;
        }
        else if (choice == 1)
        {
            bool back = true;
            try
            {

                back = db.ExecuteSql("update N25_HuoJiang set HJ_Check=0 where HJ_id in ("
                    + da.Substring(0, da.Length - 1) + ")");
            }
            catch (Exception)
            {
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('系统错误!!','提示')");
            }
            if (back == false)
            {
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('取消审核成功!!','提示')");

                GridView1.EditIndex = -1;//退出编辑状态
                this.bind();
            }
            else
            {
                FastPaging.ExeScript(this.Page, this.UpdatePanel1, "jAlert('取消审核失败!!','提示')");
            }
        }
    }
    /// <summary>
    /// Refills the teacher filter DropDownList2 with all teachers of the chosen filter department.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        ff.dlist_dep_tea_all(DropDownList2, DropDownList1.SelectedValue);
    }
    /// <summary>
    /// Search: resets to the first page in the label, text box and pager before rebinding with the
    /// current filters.
    /// </summary>
    protected void Button5_Click(object sender, EventArgs e)
    {
        lb_pageid.Text = "0";
        page_indexpage.Text = "1";
        PagerButtom.CurrentPageIndex = 1;
        this.bind();
    }
}
