/*
 * Code-behind classes for the pages of a framed site: left, top and main frames, logout, login and
 * index. The left frame, index and logout pages each hand their load work to a static method on
 * Cyvinia.quanxian. The login page checks the chosen user type and a verification code against
 * Session["Identify"]. If both pass, it calls quanxian.Init1; otherwise it shows the collected
 * messages through a jAlert script run in UpdatePanel1.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SqlDBOperate;
using Cyvinia;

public class leftframe : System.Web.UI.Page  {
    public int userid;
    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            Cyvinia.quanxian.start_index1();
            GetUser a = new GetUser();
            // Set only on the first request, so it stays 0 on postbacks; int.Parse throws if
            // UserId is not a whole number.
            userid = int.Parse(a.UserId);
        }
    }
}

public class logout1 : System.Web.UI.Page {
    protected HtmlForm form1;
    protected void Page_Load(object sender, EventArgs e) {        
        Cyvinia.quanxian.log_out1();
    }
}

public class index_login : System.Web.UI.Page {
    protected HtmlHead Head1;
    protected ScriptManager ScriptManager1;
    protected TextBox user_name;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox user_password;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList user_type;
    protected UpdatePanel UpdatePanel1;
    protected TextBox TextBox1;
    protected CheckBox CheckBox1;
    protected ImageButton enter;
    protected Label Label1;
    protected HtmlForm form1;
    protected Label l2;
    private SqlDBOperate.SqlServer db = new SqlDBOperate.SqlServer("connStr[N25175_School]");
    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            
            // Runs only on the first request, so a postback keeps the user's checkbox choice.
            Label1.Text = Cyvinia.outstr.bottom.ToString();
            CheckBox1.Checked = true;
        }
    }
    protected void enter_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
        string strRet = "";
        // "00" is treated as no user type chosen.
        if (user_type.SelectedValue == "00") {
            strRet = "请选择用户类型!!<br>";
        }
        if (TextBox1.Text == "") {
            strRet += "请输入验证码!!<br>";
        } else if (Session["Identify"] == null || string.Compare(Session["Identify"].ToString(), TextBox1.Text, true) != 0) {
            strRet += "验证码错误，请输入正确的验证码!!<br>";
        }
        // Each failed check appends a message ending in <br>, so an empty string means all checks
        // passed.
        if (strRet == "") {
            quanxian.Init1();
        } else {
            SqlDBOperate.FastPaging.ExeScript(this.Page, UpdatePanel1, "jAlert('"+strRet+"');");
        }
    }
}

public class topframe : System.Web.UI.Page  {    
protected void Page_Load(object sender, EventArgs e) {
}
}

public class mainframe : System.Web.UI.Page  {
    public int userid;
    protected void Page_Load(object sender, EventArgs e) {        
    }
}

public class index : System.Web.UI.Page  {
    protected void Page_Load(object sender, EventArgs e) {
        Cyvinia.quanxian.start_index1();
    }
}
