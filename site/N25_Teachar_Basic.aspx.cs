/*
 * Code-behind for a page that lists N25_Teachar_Basic records, joined to their department, in a
 * paged and sortable GridView, and adds, edits and deletes them through a jQuery dialog. bind is
 * the single refresh path: it counts the rows that match the department and name filters, clamps
 * the page number held in page_indexpage, builds the SQL for one page using the sort kept in
 * ViewState, and rebinds the grid and pager. The modify and delete handlers read each row's
 * checkbox1 and TeaId hidden field. Modify copies one record into the dialog and sets IsEdit to
 * "1" and modify to its id, and LinkButton1 reads these to choose between insert and update. Every
 * outcome is reported by client script sent through FastPaging.ExeScript, and every successful
 * change calls bind again.
 */
using SqlDBOperate;
using JalbeLio;
using SOLLAZO_hj_Model;
using Cyvinia;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class _N25_Teachar_Basic : Page, IRequiresSessionState
{
    /// <summary>
    /// This connection is used only for the duplicate checks in LinkButton1_Click; the grid query
    /// in bind goes through SqlHelper.Getconnstr() instead.
    /// </summary>
    private SqlServer db = new SqlServer("connStr[N25175_School]");
    /// <summary>
    /// One model instance per request is shared: btnModify_Click fills it from BLL.GetModel, and
    /// LinkButton1_Click overwrites its fields before Add or Update.
    /// </summary>
    private SOLLAZO_hj_Model.N25_Teachar_Basic model = new SOLLAZO_hj_Model.N25_Teachar_Basic();
    private JalbeLio.N25_Teachar_Basic BLL = new JalbeLio.N25_Teachar_Basic();
    Cyvinia.quanxian ff = new Cyvinia.quanxian();

    /// <summary>
    /// Row counter for GridView1_RowDataBound. It starts at 1 and is incremented before use, so the
    /// first data row sees 2 and gets AlterColor, and the second sees 3 and gets NormalColor.
    /// </summary>
    private int kk = 1;
    private string NormalColor = "#fff";
    private string AlterColor = "#eee";
    private string HoverColor = "#bce774";
    private string SelectColor = "#ffff99";

    /// <summary>
    /// These two are static, so the language makes them shared by every instance of this page in
    /// the process, not kept per user. bind assigns both before reading them.
    /// </summary>
    static int pagesize;
    static int pagecount;
    int pageIndex, k;
    int recordnum;
    protected void Page_Load(object sender, EventArgs e)
    {
        GridviewControl.ResetGridView(GridView1);
        this.GridView1.RowDataBound += new GridViewRowEventHandler(GridView1_RowDataBound);
        // The sort key must be set to "" on first load because bind calls
        // ViewState["sort"].ToString(), which would throw on a missing entry.
        if (!IsPostBack)
        {
            quanxian.start_index1();
            
            ff.dlist_DEP_all(Tea_Dep);                
            ff.dlist_DEP_all(dep);                
            this.ViewState["sort"] = "";
            bind();
        }
    }
    protected void bind()
    {
        // Page count is rounded up. For example, 45 records at 20 per page gives 45 % 20 = 5, so
        // 45 / 20 + 1 = 3 pages, while 40 records gives exactly 2.
        pagesize = 20;
        FastPaging ss = new FastPaging();

        string strwhere = "";
        // The same filter text is appended to both the count query and the page query, so the
        // total and the rows shown agree.
        strwhere = quanxian.GetSql_N25_Teachar_Basic(dep.SelectedValue, this.name.Text);
        string up = "select count(TeaId) as TopicID  from N25_Teachar_Basic " + strwhere;
        this.recordnum = int.Parse(ss.GetrecordCount(up));


        recordcount.Text = recordnum.ToString();
        if (recordnum == 0) { this.page_count.Text = "1"; this.Panel1.Visible = false; }
        else { this.Panel1.Visible = true; }
        if (recordnum % pagesize == 0)
        { pagecount = recordnum / pagesize; }
        else
        { pagecount = recordnum / pagesize + 1; }
        this.page_count.Text = Convert.ToString(pagecount);
        // page_indexpage can hold a page that no longer exists after deletes or a new filter. This
        // clamp pulls it back to the last page, and the next one keeps it at least 1.
        if (int.Parse(this.page_indexpage.Text) > pagecount)
        {
            this.page_indexpage.Text = (pagecount).ToString();
        }
        if (int.Parse(this.page_indexpage.Text) < 1)
        {
            this.page_indexpage.Text = "1";
        }
        // lb_pageid stores the zero-based index, while CreatePagingSql and the pager receive the
        // one-based page number.
        pageIndex = int.Parse(this.page_indexpage.Text) - 1;
        lb_pageid.Text = pageIndex.ToString();

        string strsql;
        // ViewState["sort_type"] is read only when a sort column has been stored.
        // GridView1_Sorting always writes both keys together. With no sort chosen, the newest
        // TeaId comes first.
        if (this.ViewState["sort"].ToString() == "")
        {
            strsql = PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_Teachar_Basic left join N25_Basic_Department on DepId=Tea_Dep " + strwhere + "", "TeaId DESC");
        }
        else
        {
            strsql = PagingHelper.CreatePagingSql(recordnum, pagesize, pageIndex + 1, "select * from  N25_Teachar_Basic left join N25_Basic_Department on DepId=Tea_Dep " + strwhere + "", this.ViewState["sort"].ToString() + " " + this.ViewState["sort_type"].ToString());
        }
        DataSet ds = new DataSet();
        ds = SqlHelper.ExecuteDataset(SqlHelper.Getconnstr(), CommandType.Text, strsql);
        dv = new DataView(ds.Tables[0]);
        // With no rows, the table goes through GridviewControl.GridViewDataBind, and the pager
        // properties are left untouched.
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
            PagerButtom.CurrentPageIndex = int.Parse(this.page_indexpage.Text);
        }
    }


    /// <summary>
    /// IsEdit "0" makes LinkButton1_Click take the insert branch. The fields are cleared so values
    /// from an earlier edit do not carry over into a new record.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        this.IsEdit.Value = "0";
        TeaName.Text = "";
        Teapwd.Text= "";
        TeaItemNO.Text = "";
        TeaEmail.Text = "";
        Tea_type.SelectedIndex = -1;
        Tea_Dep.SelectedIndex = -1;
        FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('open');$(':checkbox').attr('checked', '');");
    }
    /// <summary>
    /// flag is 0 when nothing is checked, 1 when exactly one row is checked, and 2 once a second
    /// checked row is found. The dialog opens only for flag 1.
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        int flag = 0, flagct = 0;
        this.IsEdit.Value = "1";
        for (int r = 0; r < GridView1.Rows.Count; r++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[r].FindControl("checkbox1");
            HiddenField hid = (HiddenField)GridView1.Rows[r].FindControl("TeaId");
            if (chk != null && hid != null)
            {
                if (chk.Checked == true)
                {
                    this.modify.Value = hid.Value;
                    // Each checked row loads its record into the dialog fields. If two rows are
                    // checked, the form already holds the first one, but the dialog never opens.
                    model = BLL.GetModel(int.Parse(this.modify.Value));
                    TeaName.Text = model.TeaName;
                    Teapwd.Text = model.Teapwd;
                    TeaItemNO.Text = model.TeaItemNO;
                    TeaEmail.Text = model.TeaEmail;
                    Tea_type.SelectedValue = model.Tea_type.ToString();
                    Tea_Dep.SelectedValue = model.Tea_Dep.ToString();
                    flag = 1;
                    flagct++;
                    // On the second checked row, the loop warns, rebinds the grid and stops.
                    if (flagct >1)
                    {
                        flag = 2;
                        FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('请不要多选','提示')");
                        bind();
                        break;
                    }
                }
            }
        }

        if (flag == 0)
        {
            FastPaging.ExeScript(this.Page, UpdatePanel1,"jAlert('请选择修改项目','提示')");
            return;
        }
        if (flag == 1)
        {
            FastPaging.ExeScript(this.Page, UpdatePanel1, "$('#div_win').dialog('open');");
        }
    }
    protected void LinkButton6_Click(object sender, EventArgs e) //删除系统部分
    {
        string mid;
        int flag = 0;
        int flagct = 0;
        // Collects the TeaId of every checked row so that all of them go to BLL.Deletemore in one
        // call.
        List<int> BeforheadList = new List<int>();
        for (int r = 0; r < GridView1.Rows.Count; r++)
        {
            CheckBox chk = (CheckBox)GridView1.Rows[r].FindControl("checkbox1");
            HiddenField hid = (HiddenField)GridView1.Rows[r].FindControl("TeaId");
            if (chk != null && hid != null)
            {
                if (chk.Checked == true)
                {
                    mid = hid.Value.ToString();
                    BeforheadList.Add(int.Parse(mid));

                    flag = 1;
                    flagct++;
                }
            }
        }
        if (flag == 0)
        {
            FastPaging.ExeScript(this.Page, UpdatePanel1,"jAlert('请先选择要删除的序号!!','提示')");
           
            return;
        }
        if (flag == 1)
        {
            int result = 0;
            try
            {
                // If Deletemore throws, result stays 0. The failure branch below then also runs
                // after the error alert.
                result = BLL.Deletemore(BeforheadList);
            }
            catch (Exception er)
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
            }
            if (result != 0)
            {
                // The count in the message is the number of rows checked, flagct, not the value
                // Deletemore returned.
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('共有" + flagct.ToString() + "条记录被删除!','提示')");
                this.GridView1.EditIndex = -1;
                bind();
            }
            else
            {
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('记录删除失败!!','提示')");
            }
        }
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Rows are styled only when the record-count label is not "0", so an empty bind is left
        // unstyled.
        if (e.Row.RowType == DataControlRowType.DataRow && recordcount.Text != "0")
        {
            this.kk++;
            // l_in and l_out are client-side functions. Each receives the row's kk number and all
            // four colours, so it can restore the right stripe colour.
            e.Row.Attributes.Add("onmouseover", "l_in(this," + this.kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onmouseout", "l_out(this," + this.kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");
            e.Row.Attributes.Add("onclick", "l_in(this," + this.kk + ",'" + NormalColor + "','" + AlterColor + "','" + HoverColor + "','" + SelectColor + "')");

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
        // The pager's page number is copied into the text box that bind reads and clamps.
        this.page_indexpage.Text = PagerButtom.CurrentPageIndex.ToString();
        bind();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        string srterr;
        DataTable countdt;
        int count;

        // Any IsEdit value other than "1", including an empty one, inserts a new record. The
        // update branch relies on modify holding the TeaId set by btnModify_Click.
        if (IsEdit.Value != "1")
        {
            srterr = "";
            // The checks collect every missing field into one message, separated by </br>, and
            // show it in a single alert. Checking Tea_Dep and Tea_type here keeps the int.Parse
            // calls below away from empty values.
            if (Tea_Dep.SelectedValue == "") { srterr += "请选择部门!!</br>"; }
            if (TeaItemNO.Text.Trim() == "") { srterr += "请输入用户名!!</br>"; }
            if (Teapwd.Text == "") { srterr += "请输入密码!!</br>"; }
            if (TeaName.Text == "") { srterr += "请输入真实姓名!!</br>"; }
            if (Tea_type.SelectedValue == "") { srterr += "请选择是否管理员!!</br>"; }

           
            if (srterr == "")
            {
                // The item number must be unique, so an insert stops if any row already has it.
                countdt = db.DataTable("select count(*) from N25_Teachar_Basic  where TeaItemNO='" + utils.CheckStr(TeaItemNO.Text) + "'");
                count = int.Parse(countdt.Rows[0].ItemArray[0].ToString());
                if (count != 0)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('用户信息已存在，请不要重复添加!!!','提示')");
                    return;
                }

                model.TeaName = TeaName.Text;
                model.Teapwd = Teapwd.Text;
                model.TeaItemNO = TeaItemNO.Text;
                model.TeaEmail = TeaEmail.Text;
                model.Tea_type = int.Parse(Tea_type.SelectedValue);
                model.Tea_Dep = int.Parse(Tea_Dep.SelectedValue);

                int result = 0;
                // As in the delete handler, an exception leaves result at 0, so the failure alert
                // also follows the error alert.
                try
                {
                    result = BLL.Add(model);
                }
                catch (Exception es)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('系统错误!!','提示')");
                }

                if (result != 0)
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
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + srterr + "','提示')");
            }
        }
        else
        {
            srterr = "";
            if (Tea_Dep.SelectedValue == "") { srterr += "请选择部门!!</br>"; }
            if (TeaItemNO.Text.Trim() == "") { srterr += "请输入用户名!!</br>"; }
            if (Teapwd.Text == "") { srterr += "请输入密码!!</br>"; }
            if (TeaName.Text == "") { srterr += "请输入真实姓名!!</br>"; }
            if (Tea_type.SelectedValue == "") { srterr += "请选择是否管理员!!</br>"; }


            if (srterr == "")
            {

                // Excluding the record's own TeaId lets an update keep its current item number and
                // still be blocked from taking another record's number.
                countdt = db.DataTable("select count(*) from N25_Teachar_Basic  where TeaItemNO='" + utils.CheckStr(TeaItemNO.Text) + "' and TeaId!='" + utils.CheckStr(this.modify.Value) + "'  ");

                count = int.Parse(countdt.Rows[0].ItemArray[0].ToString());
                if (count != 0)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1,"jAlert('用户信息已存在，请不要重复添加!!!','提示')");
                    return;
                }

                model.TeaId = int.Parse(this.modify.Value);
                model.TeaName = TeaName.Text;
                model.Teapwd = Teapwd.Text;
                model.TeaItemNO = TeaItemNO.Text;
                model.TeaEmail = TeaEmail.Text;
                model.Tea_type = int.Parse(Tea_type.SelectedValue);
                model.Tea_Dep = int.Parse(Tea_Dep.SelectedValue);
                int result = 0;

                try
                {
                    result = BLL.Update(model);
                }
                catch (Exception er)
                {
                    FastPaging.ExeScript(this.Page, UpdatePanel1,"jAlert('系统错误','提示')");
                }

                if (result != 0)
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
                FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('" + srterr + "','提示')");
            }
        }
    }



    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        // Closing the dialog also unchecks every checkbox on the page, which clears the grid
        // selection.
        FastPaging.ExeScript(this.Page, UpdatePanel2, "$('#div_win').dialog('close');$(':checkbox').attr('checked', '');");
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string ImgUp = FastPaging.ImgUp; //排序用的向上小箭头
        string ImgDown = FastPaging.ImgDown; //排序用的向下小箭头

        // Sorting is ignored when the count label shows no records.
        if ((int.Parse(recordcount.Text) > 0))
        {
            // The arrow markup is first stripped from every header. HtmlEncode is turned off on
            // BoundFields so that the arrow added next renders as markup instead of text.
            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                if (((GridView)sender).Columns[i].GetType() == typeof(BoundField))
                    ((BoundField)((GridView)sender).Columns[i]).HtmlEncode = false;

                ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText.Replace(ImgUp, "");
                ((GridView)sender).Columns[i].HeaderText = ((GridView)sender).Columns[i].HeaderText.Replace(ImgDown, "");
            }

            for (int i = 0; i <= ((GridView)sender).Columns.Count - 1; i++)
            {
                if (e.SortExpression == ((GridView)sender).Columns[i].SortExpression)
                {
                    string a = e.SortExpression.ToUpper();

                    // One direction is stored for the whole grid, not one per column. Because the
                    // default is Descending, the first click on any column sorts ascending.
                    // Clicking a different column flips whatever direction was last used.
                    if (GridViewSortDirection == SortDirection.Ascending)
                    {
                        GridViewSortDirection = SortDirection.Descending;
                        ((GridView)sender).Columns[i].HeaderText += ImgDown;
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "DESC";
                        // bindData ends in bind, which builds the ORDER BY from the ViewState
                        // values set just above.
                        bindData(a, "DESC");
                    }
                    else if (GridViewSortDirection == SortDirection.Descending)
                    {
                        GridViewSortDirection = SortDirection.Ascending;
                        ((GridView)sender).Columns[i].HeaderText += ImgUp;
                        this.ViewState["sort"] = e.SortExpression.ToString();
                        this.ViewState["sort_type"] = "ASC";
                        bindData(a, "ASC");
                    }
                }
            }
        }
    }
    /// <summary>
    /// The direction is kept in ViewState so it survives postbacks. It is created as Descending on
    /// first read.
    /// </summary>
    public SortDirection GridViewSortDirection
    {
        get
        {
            if (ViewState["sortDirection"] == null)
                ViewState["sortDirection"] = SortDirection.Descending;

            return (SortDirection)ViewState["sortDirection"];
        }
        set { ViewState["sortDirection"] = value; }
    }
    protected void bindData(string sortExpression, string sortDirection)
    {
        dv.Sort = sortExpression;
        if (sortDirection != string.Empty)
        {
            dv.Sort = sortExpression + " " + sortDirection;
        }
        // bind assigns a new DataView from the fresh query, so the grid's order comes from
        // ViewState["sort"] and ViewState["sort_type"].
        bind();
    }
    /// <summary>
    /// dv is static and backed by _dv, so, by the language rules, one DataView is shared across all
    /// requests in the process.
    /// </summary>
    public static DataView dv
    {
        get
        {
            return _dv;
        }
        set
        {
            _dv = value;
        }
    }
    private static DataView _dv = new DataView();

    protected void Button3_Click(object sender, EventArgs e)
    {
        // Starting a new search resets to the first page before rebinding, so bind applies the
        // current dep and name filters from page 1.
        this.lb_pageid.Text = "0";
        this.page_indexpage.Text = "1";
        PagerButtom.CurrentPageIndex = 1;
        bind();
    }
}
