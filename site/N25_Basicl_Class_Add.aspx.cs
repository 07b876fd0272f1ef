/*
 * Lets a user generate a numbered set of classes for a grade, adjust each one, and insert them
 * into N25_Basic_Class in one batch. Page_Load fills the grade list Gread and the count list d1.
 * Button1_Click builds that many rows in a table, keeps it in the session through dv and binds it
 * to DataList1, whose rows each get a copy of the grade list. The delete command edits the session
 * table, and Button3_Click checks each row against the database and queues inserts, running them
 * only if no row failed.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using SqlDBOperate;
using System.Data.SqlClient;
public partial class N25_Basicl_Class_Add : System.Web.UI.Page
{
    SqlDBOperate.SqlServer db = new SqlDBOperate.SqlServer("connStr[SOLLAZO_School]");
    /// <summary>
    /// A new table exists per page instance, so the Columns.Add calls in Button1_Click start from
    /// an empty schema on each request.
    /// </summary>
    public System.Data.DataTable dt = new System.Data.DataTable("dt_dry");
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            System.Data.DataTable dt1 = db.DataTable("select GraId,GraName from N25_Basic_Grade");
            if (dt1.Rows.Count > 0)
            {
                // The placeholder with value "00" is added only when at least one grade exists;
                // Button3_Click recognizes it by its text.
                Gread.Items.Add(new ListItem("请选择年级...","00")); 
            }
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                Gread.Items.Add(new ListItem(dt1.Rows[i].ItemArray[1].ToString(), dt1.Rows[i].ItemArray[0].ToString())); 
            }
            // Values 1 to 36 are the class counts Button1_Click can generate.
            for (int i = 1; i <= 36; i++)
            {
                this.d1.Items.Add(new System.Web.UI.WebControls.ListItem(i.ToString(), i.ToString()));
            }
        }
    }
    private static DataView dvValue = new DataView();
    public static DataView dv
    {
        // When the session holds no view, the shared static empty view is returned instead.
        get { return HttpContext.Current.Session["N25_Basicl_Class_Add_dv"] as DataView ?? dvValue; }
        set { HttpContext.Current.Session["N25_Basicl_Class_Add_dv"] = value; }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        dt.Clear();
        dt.Columns.Add(new System.Data.DataColumn("id", typeof(int)));
        dt.Columns.Add(new System.Data.DataColumn("classname", typeof(string)));
        dt.Columns.Add(new System.Data.DataColumn("classxuhao", typeof(string)));
        for (int i = 1; i <= int.Parse(d1.SelectedValue); i++)
        {
            DataRow dr = dt.NewRow();
            dr["id"] = i;
            dr["classname"] = "(" + i + ")班";
            // Pads to two digits: i = 3 gives "0" + "3" = "03", while i = 12 stays "12"; the name
            // for i = 3 is "(3)班".
            if (i < 10)
            {
                dr["classxuhao"] = 0 + i.ToString();
            }
            else
            {
                dr["classxuhao"] = i.ToString();
            }
            dt.Rows.Add(dr);

        }
        // Stored in the user's session so the delete command can reach the table on a later postback;
        // each user keeps their own table.
        dv = new DataView(dt);
        DataList1.DataSource = dt;
        DataList1.DataBind();
    }
    protected void DataList1_ItemCommand(object source, DataListCommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();//获取编码
        if (e.CommandName == "delete")
        {
            // dtt is the table built by the last Button1_Click in this session; rows are matched
            // by the id column compared as text.
            DataTable dtt = dv.Table;
            try
            {
                for (int row = 0; row < dtt.Rows.Count; row++)
                {
                    if (dtt.Rows[row]["id"].ToString() == id)
                    {
                        dtt.Rows.RemoveAt(row);
                    }
                }
            }
            catch (Exception )
            {

            }
            DataList1.DataSource = dtt;
            DataList1.DataBind();
        }
    }
    protected void DataList1_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
        {
            DataRowView row = (DataRowView)e.Item.DataItem;
            DropDownList dd = ((DropDownList)(e.Item.FindControl("nianji")));
            // Each row's nianji list receives the same items as Gread, including the placeholder
            // when present.
            foreach (ListItem l in Gread.Items)
            {
                dd.Items.Add(l);
            }
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // i stays "0" only while every row so far has a grade chosen and a class name not yet
        // stored under that grade.
        string i="0";
        List<SqlServerPara> cmdstr1 = new List<SqlServerPara>();
        for (int a = 0; a < DataList1.Items.Count; a++)
        {
            DropDownList dwspdm = (DropDownList)DataList1.Items[a].FindControl("nianji");
            TextBox dwmc = (TextBox)DataList1.Items[a].FindControl("TextBox1");
            TextBox dwjc = (TextBox)DataList1.Items[a].FindControl("TextBox2");
            if (dwspdm.SelectedItem.Text!="请选择年级...")
	        {
            // Counts existing classes with the same grade id and name; single quotes are doubled
            // before the values go into the SQL text.
            string sql = "select count( *) from  N25_Basic_Class where ClaGraId='" + dwspdm.SelectedValue.Replace("'", "''") + "' and ClaName='" + dwmc.Text.Replace("'", "''") + "'";
            System.Data.DataTable dt = db.DataTable(sql);
            int result = int.Parse(dt.Rows[0][0].ToString());
            
            if (result==0)
            {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into N25_Basic_Class ");
            strSql.Append("(ClaGraId,ClaName,ClaDate,ClaCode) values( ");
            // Parameter names carry the row index so each queued statement's names are distinct,
            // e.g. row 2 uses @ClaGraId2 and @ClaName2.
            strSql.Append("@ClaGraId" + a + ",@ClaName" + a + ",@ClaDate" + a + ",@ClaCode" + a + " )");
                SqlServerPara m_SqlPara=new SqlServerPara();
                SqlParameter[] para = {
                new SqlParameter("@ClaGraId" + a + "",dwspdm.SelectedValue),                      
                new SqlParameter("@ClaName" + a + "",dwmc.Text),
                new SqlParameter("@ClaDate" + a + "",DateTime.Now.ToShortDateString()),
                new SqlParameter("@ClaCode" + a + "",dwjc.Text)
                 };
                m_SqlPara.sql = strSql.ToString();
                m_SqlPara.para = para;
                cmdstr1.Add(m_SqlPara);
            }
            else
            {
                // A duplicate stops the loop and blocks the whole batch; the name is encoded as a
                // JavaScript string inside the alert.
                this.Page.ClientScript.RegisterStartupScript(typeof(string), "at", "<script>jAlert('抱歉您输入的班级:" + HttpUtility.JavaScriptStringEncode(dwmc.Text) + "已存在!!!','提示');</script>");
                i = "1";
                break ;
            }
	        }
            else
            {
                // A row left on the placeholder does not stop the loop, but it still prevents any
                // insert.
                i = "1";
            }
         }

        if (i == "0")
        {
            // All queued inserts are passed to ExecuteSql together; on true the browser is sent to
            // N25_Basicl_Class.aspx.
            bool m = db.ExecuteSql(cmdstr1);
            if (m == true)
            {
                this.Page.ClientScript.RegisterStartupScript(typeof(string), "at", "<script>alert('添加成功!!','提示');window.location.replace(\"N25_Basicl_Class.aspx\");</script>");
            }
        }
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        Response.Redirect("N25_Basicl_Class.aspx");
    }
}
