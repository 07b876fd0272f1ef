/*
 * Edits one class record, chosen by the id query parameter. On the first request it fills the
 * grade list from N25_Basic_Grade and then loads the class's grade, name and code into the form. A
 * request with no id ends the response. Saving first counts other classes that have the same name
 * in the same grade. It runs the parameterized update only when that count is zero, and it also
 * stamps ClaDate with the current date. After a save, or when a duplicate is found, a startup
 * script shows an alert and replaces the location with the list page.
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
using System.Collections.Generic;
using System.Text;

public partial class N25_Basicl_Class_Modify : System.Web.UI.Page
{
    protected DropDownList Gread;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected Button Button1;
    protected Button Button2;
    protected HtmlForm form1;

    //数据库操作对象实例化
    SqlServer db = new SqlServer("connStr[N25175_School]");
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                DataTable dt;
                dt = db.DataTable("select GraId,GraName from N25_Basic_Grade");
                // The placeholder entry, with value "00", is added only when at least one grade
                // exists.
                if (dt.Rows.Count > 0)//初始化年级
                {
                    Gread.Items.Add(new ListItem("请选择年级...", "00"));

                }
                for (int i = 0; i < dt.Rows.Count; i++)//初始化年级
                {
                    Gread.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }

                dt = db.DataTable("select * from N25_Basic_Class  where ClaId='" + Request["id"].ToString().Replace("'", "''") + "'  ");

                if (dt.Rows.Count > 0)
                {
                    // This runs after the grade list is filled, so the stored ClaGraId can match
                    // one of the loaded items.
                    Gread.SelectedValue = dt.Rows[0]["ClaGraId"].ToString();
                    TextBox1.Text = dt.Rows[0]["ClaName"].ToString();
                    TextBox2.Text = dt.Rows[0]["ClaCode"].ToString();
                }
            }
            else
            {
                Response.End();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        DataTable ds;
        // The current ClaId is left out of the count, so saving a record without renaming it does
        // not count as its own duplicate. Renaming to a name that already exists in the same grade
        // gives a count of 1 and goes to the else branch.
        ds = db.DataTable("select count(*) from N25_Basic_Class left join N25_Basic_Grade on GraId=ClaGraId where ClaName='" + utils.CheckStr(TextBox1.Text) + "' and ClaGraId='" + Gread.SelectedValue.Replace("'", "''") + "' and ClaId!='" + Request["id"].ToString().Replace("'", "''") + "'");
        int valueString = Int32.Parse(ds.Rows[0].ItemArray.GetValue(0).ToString());
        if (valueString == 0)
        {
            List<SqlServerPara> lb = new List<SqlServerPara>();

            StringBuilder strSql = new StringBuilder();
            // The update is sent as a one-item list of SQL text plus parameters, so these values
            // are passed as parameters rather than joined into the SQL.
            strSql.Append("update  N25_Basic_Class set ClaGraId=@ClaGraId,ClaName=@ClaName,ClaDate=@ClaDate,ClaCode=@ClaCode where ClaId=@ClaId ");
            SqlServerPara lt = new SqlServerPara();
            SqlParameter[] para ={
                         new SqlParameter("@ClaGraId",Gread.SelectedValue),
                         new SqlParameter("@ClaName",TextBox1.Text),
                         new SqlParameter("@ClaDate",System.DateTime.Now.ToShortDateString()),
                         new SqlParameter("@ClaCode",TextBox2.Text),
                         new SqlParameter("@ClaId",Request["id"].ToString())
                         };
            lt.sql = strSql.ToString();
            lt.para = para;
            lb.Add(lt);
            bool ret;
            ret = db.ExecuteSql(lb);
            if (ret == true)
            {
                this.Page.ClientScript.RegisterStartupScript(typeof(string), "at", "<script>alert('修改成功!!','提示');window.location.replace(\"N25_Basicl_Class.aspx\");</script>");
            }
        }
        else
        {
            // The grade text and the name are encoded for a JavaScript string, so quotes in them
            // cannot end the alert's string literal.
            this.Page.ClientScript.RegisterStartupScript(typeof(string), "at", "<script>alert('" + HttpUtility.JavaScriptStringEncode(Gread.SelectedItem.Text + TextBox1.Text) + "的记录已存在!!','提示');window.location.replace(\"N25_Basicl_Class.aspx\");</script>");
            return;
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("N25_Basicl_Class.aspx");
    }
}
