/*
 * Backs a set of web admin pages. It signs staff in against N25_Basic_Teacher and gates each page
 * by sign-in and by menu rights kept in quanxian and N25_User_Manage. It also fills drop-down
 * lists from lookup tables, renders application details as HTML strings and assembles WHERE
 * clauses for student searches. Static methods act on the page of the current request, reached
 * through HttpContext.Current.Handler, and each opens its own SqlServer on the same connection
 * name, while instance methods share the db field. A login method writes the UserId, Usertype,
 * signing and UserName cookies, and the gate methods read UserId only after Cyvinia.GetUser.Signed
 * accepts the request, so they depend on that login having run in an earlier request. Values
 * placed into SQL text pass through SqlText or FastPaging.CleanSQL.
 */
using DB_DLL;
using System;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.IO;
using System.Web;
using NetServ.Net.Json;

namespace SqlDBOperate
{
    /// <summary>
    /// Mixes two kinds of members: static methods that read and change the current request's page,
    /// and instance methods that use the db field, so callers need an instance only for the
    /// drop-down, HTML and query helpers that are not static.
    /// </summary>
    public class N25_School_pro1
    {
        /// <summary>
        /// Connection used by the instance methods only; the static methods ignore it and build
        /// their own SqlServer from the same connection name, so changing the name means changing
        /// it in every method as well.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[N25175_School]");

        /// <summary>
        /// Handles a login post. It reads the form controls by id, checks the account number and
        /// password against N25_Basic_Teacher for the chosen account kind, and on a match writes
        /// the cookies and sends the browser to admin_index.aspx through a script. The page must
        /// contain user_name, user_password, user_type, UpdatePanel1 and CheckBox1; the as casts
        /// give null for a missing or differently typed control, and the first use of it then
        /// throws NullReferenceException.
        /// </summary>
        public static void Init()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            // The current handler must be a Page; in any other kind of request page is null and
            // every FindControl call below throws.
            Page page = HttpContext.Current.Handler as Page;
            HttpContext context = HttpContext.Current;
            TextBox user_name = page.FindControl("user_name") as TextBox;
            TextBox user_password = page.FindControl("user_password") as TextBox;
            DropDownList user_type = page.FindControl("user_type") as DropDownList;
            UpdatePanel UpdatePanel1 = page.FindControl("UpdatePanel1") as UpdatePanel;
            CheckBox CheckBox1 = page.FindControl("CheckBox1") as CheckBox;

            // With the box checked this is 3600 * 20 = 72000 seconds, which is 20 hours.
            int timeout;
            if (CheckBox1.Checked)
            {
                timeout = 3600 * 20;
            }
            else
            {
                // This value is never applied: every Expires assignment below is itself guarded by
                // CheckBox1.Checked, so with the box clear the cookies get no expiry and live only
                // for the browser session.
                timeout = 1;
            }
            DataTable Dtytr;
            // Drop-down value "1" matches accounts whose Tea_type is 1 and records Usertype "1";
            // value "2" matches Tea_type 0 and records Usertype "2". Any other value falls through
            // both branches, so the user sees neither a message nor a redirect.
            if (user_type.SelectedValue == "1")
            {
                // Account number and password are both compared as exact strings in the query;
                // SqlText doubles each single quote, so an input such as O'Neil reaches the
                // database as the literal O''Neil inside the quotes.
                Dtytr = D1_SQL.DataTable("select * from N25_Basic_Teacher where  TeaItemNO='" + SqlText(user_name.Text) + "' and Teapwd='" + SqlText(user_password.Text) + "' and Tea_type=1 ");
                // Only the first returned row is used; if two accounts share the same number and
                // password, the one the database returns first is signed in.
                if (Dtytr.Rows.Count > 0)
                {
                    HttpCookie userCookie = new HttpCookie("UserId");
                    // TeaId becomes the UserId cookie, which every gate method later reads back
                    // and quotes into its rights queries.
                    userCookie.Value = Dtytr.Rows[0]["TeaId"].ToString();
                    if (CheckBox1.Checked) userCookie.Expires = DateTime.Now.AddSeconds(timeout);//存储周期
                    HttpCookie typeCookie = new HttpCookie("Usertype");
                    typeCookie.Value = "1";
                    if (CheckBox1.Checked) typeCookie.Expires = DateTime.Now.AddSeconds(timeout); ;//存储周期
                    HttpCookie nameCookie = new HttpCookie("UserName");
                    // The display name is URL-encoded so that non-ASCII text and separators such
                    // as ';' survive in the cookie header; anything reading UserName has to
                    // URL-decode it.
                    nameCookie.Value = HttpUtility.UrlEncode(Dtytr.Rows[0]["TeaName"].ToString());
                    if (CheckBox1.Checked) nameCookie.Expires = DateTime.Now.AddSeconds(timeout);//存储周期
                    // Cookie order: id and type first, then the cookie that Cyvinia.GetUser.Sign
                    // builds from those two, then the name. The gate methods call
                    // Cyvinia.GetUser.Signed on the request before they read UserId.
                    page.Response.Cookies.Add(userCookie);
                    page.Response.Cookies.Add(typeCookie);
                    page.Response.Cookies.Add(Cyvinia.GetUser.Sign(userCookie, typeCookie));
                    page.Response.Cookies.Add(nameCookie);
                    // The redirect is sent as a script string through FastPaging.ExeScript with
                    // UpdatePanel1, and the cookies added above go out in the same response.
                    FastPaging.ExeScript(page, UpdatePanel1, "window.location.href='admin_index.aspx';");
                }
                else
                {
                    // No match: a jAlert message reporting a wrong user name or password is shown
                    // and the page's own ffx function is called; no cookies are written.
                    FastPaging.ExeScript(page, UpdatePanel1, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            else if (user_type.SelectedValue == "2")
            {
                // Same steps as the branch above with Tea_type 0 and Usertype "2"; the two
                // branches differ only in those two values.
                Dtytr = D1_SQL.DataTable("select * from N25_Basic_Teacher where  TeaItemNO='" + SqlText(user_name.Text) + "' and Teapwd='" + SqlText(user_password.Text) + "' and Tea_type=0 ");
                if (Dtytr.Rows.Count > 0)
                {
                    HttpCookie userCookie = new HttpCookie("UserId");
                    userCookie.Value = Dtytr.Rows[0]["TeaId"].ToString();
                    if (CheckBox1.Checked) userCookie.Expires = DateTime.Now.AddSeconds(timeout );//存储周期
                    HttpCookie typeCookie = new HttpCookie("Usertype");
                    typeCookie.Value = "2";
                    if (CheckBox1.Checked) typeCookie.Expires = DateTime.Now.AddSeconds(timeout );//存储周期
                    HttpCookie nameCookie = new HttpCookie("UserName");
                    nameCookie.Value = HttpUtility.UrlEncode(Dtytr.Rows[0]["TeaName"].ToString());
                    if (CheckBox1.Checked) nameCookie.Expires = DateTime.Now.AddSeconds(timeout);//存储周期
                    page.Response.Cookies.Add(userCookie);
                    page.Response.Cookies.Add(typeCookie);
                    page.Response.Cookies.Add(Cyvinia.GetUser.Sign(userCookie, typeCookie));
                    page.Response.Cookies.Add(nameCookie);
                    FastPaging.ExeScript(page, UpdatePanel1, "window.location.href='admin_index.aspx';");
                }
                else
                {
                    FastPaging.ExeScript(page, UpdatePanel1, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }

        }
        /// <summary>
        /// Gate for admin pages. Users without a signed cookie set are sent to the login page. For
        /// signed users it reads their account kind, refuses pages they hold no menu right to, and
        /// shows or hides the page's buttons and ctl_panel to match those rights. It has to run
        /// before rendering, since it may end the response and it changes Visible on controls.
        /// </summary>
        public static void start_index()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            Page page = HttpContext.Current.Handler as Page;
            // Sign-in is decided by Cyvinia.GetUser.Signed from the request alone; only after it
            // passes is the UserId cookie read, so a signed request is expected to carry UserId.
            if (!Cyvinia.GetUser.Signed(page.Request))
            {
                // Leaves only the folder part of the path. Example: Path /app/admin/page.aspx with
                // ApplicationPath /app becomes admin/page.aspx, then admin/ once the file name is
                // removed; a page at /app/page.aspx ends up as an empty string.
                string rootpath = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string filename = "";
                // A non-empty folder means the page sits below the application root, so the
                // app-relative ~/ form is used to reach the login page; at the root a bare
                // relative name resolves to the same place.
                if (rootpath != "")
                {
                    filename = "~/user_login.aspx";
                }
                else
                {
                    filename = "user_login.aspx";
                }
                // Response.Redirect with only a URL ends the response, so the rights logic in the
                // else branch is never reached for a user who is not signed in.
                page.Response.Redirect(filename);
            }
            else
            {
                string aspxfilename = Path.GetFileName(page.Request.Path);
                // Frame and index pages skip the rights check entirely, so any signed user can
                // load the shell pages.
                if (aspxfilename != "admin_index.aspx" && aspxfilename != "admin_leftframe.aspx" && aspxfilename != "admin_mainframe.aspx" && aspxfilename != "leftframe.aspx" && aspxfilename != "mainframe.aspx" && aspxfilename != "index.aspx")
                {


                    string user_type = "";
                    // The account kind comes from the database by TeaId; the Usertype cookie
                    // written at login takes no part in this decision.
                    DataTable Dtytrn = D1_SQL.DataTable("select Tea_type from N25_Basic_Teacher  where TeaId='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                    if (Dtytrn.Rows.Count > 0)
                    {
                        user_type = Dtytrn.Rows[0][0].ToString();
                    }
                    // Kind 0 accounts need an explicit grant: a row in N25_User_Manage whose
                    // user_partid is the page's menuID and whose user_teaid is this user.
                    if (user_type == "0")
                    {
                        // The inner select has to return a single menuID for the page name; with =
                        // SQL Server raises an error if two quanxian rows share the same page.
                        DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "  inner join N25_User_Manage on user_partid=menuID " + "  where menuID=(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  and  user_teaid='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                        if (Dtytr.Rows.Count > 0)
                        {
                            // Child rows of the page's menu entry, those whose menuParentID is the
                            // page's menuID, name the controls that can be toggled, one control id
                            // per menubutton value.
                            DataTable Dtytr1 = D1_SQL.DataTable(" select menubutton from  quanxian" + "   where menuParentID= (select menuID from quanxian where page='" + SqlText(aspxfilename) + "') ");
                            if (Dtytr1.Rows.Count > 0)
                            {
                                // First pass hides every listed control, and ctl_panel after the
                                // loop; the query after this block then shows only the granted
                                // ones. Swapping the two passes would leave every control hidden.
                                for (int i = 0; i < Dtytr1.Rows.Count; i++)
                                {
                                    // chkpanel and btnSearch are looked up as HtmlGenericControl
                                    // and every other id as Button. The direct cast throws
                                    // InvalidCastException when a control with that id has another
                                    // type, while a missing id gives null and is skipped.
                                    if (Dtytr1.Rows[i]["menubutton"].ToString() == "chkpanel")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = false; }
                                    }
                                    else if (Dtytr1.Rows[i]["menubutton"].ToString() == "btnSearch")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = false; }
                                    }
                                    else
                                    {
                                        // A menubutton that matches no control on this page is
                                        // skipped, so one quanxian child list can serve pages that
                                        // lack some of its buttons.
                                        Button chk = (Button)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = false; }
                                    }
                                }
                                // ctl_panel is hidden here only when the page has child entries;
                                // with none it keeps the visibility set in its markup.
                                HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                if (panel != null) { panel.Visible = false; }
                            }
                            // Granted controls come through user_page rather than user_partid,
                            // limited to this user and to children of the current page; the same
                            // single-menuID rule for the subquery applies.
                            DataTable Dtytr11 = D1_SQL.DataTable("select * from  quanxian" + " inner join  N25_User_Manage on user_page=menuID " + " where menuParentID= (select menuID from quanxian" + " where page='" + SqlText(aspxfilename) + "') and user_teaid='" + SqlText(page.Request.Cookies["UserId"].Value) + "'");
                            if (Dtytr11.Rows.Count > 0)
                            {
                                for (int i = 0; i < Dtytr11.Rows.Count; i++)
                                {
                                    // A chkpanel grant shows both ctl_panel and the chkpanel
                                    // control itself.
                                    if (Dtytr11.Rows[i]["menubutton"].ToString() == "chkpanel")
                                    {
                                        HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                        if (panel != null) { panel.Visible = true; }
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr11.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }

                                    }
                                    else if (Dtytr11.Rows[i]["menubutton"].ToString() == "btnSearch")
                                    {
                                        // A btnSearch grant shows only the search control; it does
                                        // not reveal ctl_panel.
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr11.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                    else
                                    {
                                        // Any other granted id is treated as a Button and made
                                        // visible.
                                        Button chk = (Button)page.FindControl(Dtytr11.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                        //如果有编辑权限盖出数据录入面板
                                        if (Dtytr11.Rows[i]["menubutton"].ToString() == "btnAdd" || Dtytr11.Rows[i]["menubutton"].ToString() == "btnModify" || Dtytr11.Rows[i]["menubutton"].ToString() == "btnDelete")
                                        {
                                            HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                            if (panel != null) { panel.Visible = true; }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Refusal writes a plain message saying the user may not access the
                            // page and ends the response, so nothing else of the page is sent.
                            page.Response.Write("抱歉,你无权访问此页面！！");
                            page.Response.End();
                        }
                    }
                    else if (user_type == "1")
                    {
                        // Kind 1 accounts only need the page to be registered in quanxian; no
                        // per-user grant row is read.
                        DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "     where menuID=(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  ");
                        if (Dtytr.Rows.Count > 0)
                        {
                            DataTable Dtytr1 = D1_SQL.DataTable(" select menubutton from  quanxian" + "   where menuParentID= (select menuID from quanxian where page='" + SqlText(aspxfilename) + "') ");
                            if (Dtytr1.Rows.Count > 0)
                            {
                                // Every child control listed for the page is shown, so kind 1
                                // users get all the buttons the page registers.
                                for (int i = 0; i < Dtytr1.Rows.Count; i++)
                                {
                                    if (Dtytr1.Rows[i]["menubutton"].ToString() == "chkpanel")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                    else if (Dtytr1.Rows[i]["menubutton"].ToString() == "btnSearch")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                    else
                                    {
                                        Button chk = (Button)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                }
                                // ctl_panel is shown only when the page has child entries;
                                // otherwise its markup visibility is kept.
                                HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                if (panel != null) { panel.Visible = true; }
                            }
                        }
                        else
                        {
                            // A page missing from quanxian is refused even for kind 1, so a new
                            // page has to be registered there before anyone can open it.
                            page.Response.Write("抱歉,你无权访问此页面！！");
                            page.Response.End();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sign-in check only: unsigned requests go to user_login.aspx exactly as in start_index,
        /// and signed ones pass with no rights lookup and no change to any control.
        /// </summary>
        public static void start_show()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            Page page = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(page.Request))
            {
                string rootpath = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string filename = "";
                if (rootpath != "")
                {
                    filename = "~/user_login.aspx";
                }
                else
                {
                    filename = "user_login.aspx";
                }
                page.Response.Redirect(filename);
            }
            else
            {
            }
        }
        /// <summary>
        /// Gate for sub-pages such as edit and detail screens. After the same sign-in check it
        /// refuses users with no right to the page. For kind 0 users on two named pages it then
        /// enables only the fields or buttons that their Sub_ctrl grants name.
        /// </summary>
        public static void start_index_subpage()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            Page page = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(page.Request))
            {
                string rootpath = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string filename = "";
                if (rootpath != "")
                {
                    filename = "~/user_login.aspx";
                }
                else
                {
                    filename = "user_login.aspx";
                }
                page.Response.Redirect(filename);
            }
            else
            {
                // Unlike start_index there is no list of exempt pages; every page calling this
                // passes through the rights check.
                string aspxfilename = Path.GetFileName(page.Request.Path);
                string user_type = "";
                // Account kind is read from the database by the UserId cookie, as in start_index.
                DataTable Dtytrn = D1_SQL.DataTable("select Tea_type from N25_Basic_Teacher  where TeaId='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                if (Dtytrn.Rows.Count > 0)
                {
                    user_type = Dtytrn.Rows[0][0].ToString();
                }
                if (user_type == "0")
                {
                    // Here the grant join uses user_page and menuID in (...), so a page name
                    // registered under several menuIDs matches any of them instead of raising an
                    // error. Each returned row is one grant and may carry a Sub_ctrl value.
                    DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "  inner join N25_User_Manage on user_page=menuID " + "   where menuID in(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  and  user_teaid='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                    if (Dtytr.Rows.Count > 0)
                    {
                        // The field logic runs only when the first grant row has a non-empty
                        // Sub_ctrl; if that row is empty the controls stay as the page built them,
                        // even when later rows carry values.
                        if (Dtytr.Rows[0]["Sub_ctrl"].ToString() != "")
                        {
                            // Only N25_APP_Student_Modify.aspx and N25_APP_Student_Detail.aspx
                            // have field-level handling; any other page passes with the row check
                            // alone.
                            if (aspxfilename == "N25_APP_Student_Modify.aspx")
                            {
                               
                                

                                // Every control found here except TxtStu_Introducer is used
                                // without a null check, so the page must contain each id with the
                                // cast type; a missing one makes the Enabled lines below throw
                                // NullReferenceException, and a wrong type makes the cast throw
                                // InvalidCastException.
                                GridView GridView1 = (GridView)page.FindControl("GridView1");
                                TextBox TxtStu_Name = (TextBox)page.FindControl("TxtStu_Name");
                                TextBox TxtStu_Phone = (TextBox)page.FindControl("TxtStu_Phone");
                                TextBox Stu_Gread = (TextBox)page.FindControl("Stu_Gread");
                                DropDownList Stu_XueLi = (DropDownList)page.FindControl("Stu_XueLi");
                                TextBox TxtStu_FromSchool = (TextBox)page.FindControl("TxtStu_FromSchool");
                                TextBox TxtStu_Professional = (TextBox)page.FindControl("TxtStu_Professional");
                                TextBox TxtStu_FromSchool1 = (TextBox)page.FindControl("TxtStu_FromSchool1");
                                TextBox TxtStu_Professional1 = (TextBox)page.FindControl("TxtStu_Professional1");
                                TextBox Stu_GPA = (TextBox)page.FindControl("Stu_GPA");
                                TextBox Stu_HuKOU = (TextBox)page.FindControl("Stu_HuKOU");
                                TextBox Stu_HuZhao = (TextBox)page.FindControl("Stu_HuZhao");
                                TextBox TxtStu_Card = (TextBox)page.FindControl("TxtStu_Card");
                                TextBox TxtStu_Address = (TextBox)page.FindControl("TxtStu_Address");
                                TextBox TxtStu_QQ = (TextBox)page.FindControl("TxtStu_QQ");
                                TextBox TxtStu_ResourcesDate = (TextBox)page.FindControl("TxtStu_ResourcesDate");
                                DropDownList TxtStu_Resources = (DropDownList)page.FindControl("TxtStu_Resources");
                                TextBox TxtStu_Introducer = (TextBox)page.FindControl("TxtStu_Introducer");
                                DropDownList TxtStu_ContractAdviser = (DropDownList)page.FindControl("TxtStu_ContractAdviser");
                                TextBox TxtStu_Signingtime = (TextBox)page.FindControl("TxtStu_Signingtime");
                                DropDownList TxtStu_ForeignCountry = (DropDownList)page.FindControl("TxtStu_ForeignCountry");
                                TextBox TxtStu_Studytime = (TextBox)page.FindControl("TxtStu_Studytime");
                                DropDownList TxtStu_ApplyType = (DropDownList)page.FindControl("TxtStu_ApplyType");
                                TextBox TxtStu_ApplyCourse = (TextBox)page.FindControl("TxtStu_ApplyCourse");
                                TextBox TxtStu_NO = (TextBox)page.FindControl("TxtStu_NO");
                                DropDownList TxtStu_CopyConsultant = (DropDownList)page.FindControl("TxtStu_CopyConsultant");
                                DropDownList Stu_ZhongJie = (DropDownList)page.FindControl("Stu_ZhongJie");
                                DropDownList Stu_Jingwai = (DropDownList)page.FindControl("Stu_Jingwai");
                                DropDownList Stu_ZengSong = (DropDownList)page.FindControl("Stu_ZengSong");
                                DropDownList Stu_JinGong = (DropDownList)page.FindControl("Stu_JinGong");
                                TextBox Stu_IELTS = (TextBox)page.FindControl("Stu_IELTS");
                                TextBox Stu_TOEFL = (TextBox)page.FindControl("Stu_TOEFL");
                                TextBox Stu_GRE = (TextBox)page.FindControl("Stu_GRE");
                                TextBox Stu_GMAT = (TextBox)page.FindControl("Stu_GMAT");
                                TextBox Stu_SAT = (TextBox)page.FindControl("Stu_SAT");
                                TextBox Stu_SSAT = (TextBox)page.FindControl("Stu_SSAT");
                                TextBox Stu_SLEP = (TextBox)page.FindControl("Stu_SLEP");
                                TextBox Stu_OTHER = (TextBox)page.FindControl("Stu_OTHER");
                                TextBox Stu_Records = (TextBox)page.FindControl("Stu_Records");
                                TextBox Stu_JuQian = (TextBox)page.FindControl("Stu_JuQian");
                                TextBox Stu_Working = (TextBox)page.FindControl("Stu_Working");
                                TextBox Stu_WorkPlace = (TextBox)page.FindControl("Stu_WorkPlace");
                                TextBox Stu_father_name = (TextBox)page.FindControl("Stu_father_name");
                                TextBox Stu_Mon_name = (TextBox)page.FindControl("Stu_Mon_name");
                                TextBox TxtStu_father_Phone = (TextBox)page.FindControl("TxtStu_father_Phone");
                                TextBox TxtStu_Mon_Phone = (TextBox)page.FindControl("TxtStu_Mon_Phone");
                                TextBox Stu_father_workplace = (TextBox)page.FindControl("Stu_father_workplace");
                                TextBox Stu_Mon_workplace = (TextBox)page.FindControl("Stu_Mon_workplace");
                                TextBox TxtStu_BuChong = (TextBox)page.FindControl("TxtStu_BuChong");
                                Button Button1 = (Button)page.FindControl("Button1");


                            
                                // The grid, every field and Button1 start disabled; the loop
                                // further down re-enables groups named by the grants, so anything
                                // not granted stays read-only.
                                GridView1.Enabled = false;
                               
                                TxtStu_Name.Enabled = false;
                                TxtStu_Phone.Enabled = false;
                                Stu_Gread.Enabled = false;
                                Stu_XueLi.Enabled = false;
                                TxtStu_FromSchool.Enabled = false;
                                TxtStu_Professional.Enabled = false;
                                TxtStu_FromSchool1.Enabled = false;
                                TxtStu_Professional1.Enabled = false;
                                Stu_GPA.Enabled = false;
                                Stu_HuKOU.Enabled = false;
                                Stu_HuZhao.Enabled = false;
                                TxtStu_Card.Enabled = false;
                                TxtStu_Address.Enabled = false;
                                TxtStu_QQ.Enabled = false;
                                TxtStu_ResourcesDate.Enabled = false;
                                TxtStu_Resources.Enabled = false;
                                // TxtStu_Introducer is the only optional control here: it is
                                // skipped when the page lacks it, both now and when re-enabling.
                                if (TxtStu_Introducer != null) { TxtStu_Introducer.Enabled = false; }
                                TxtStu_ContractAdviser.Enabled = false;
                                TxtStu_Signingtime.Enabled = false;
                                TxtStu_ForeignCountry.Enabled = false;
                                TxtStu_Studytime.Enabled = false;
                                TxtStu_ApplyType.Enabled = false;
                                TxtStu_ApplyCourse.Enabled = false;
                                TxtStu_NO.Enabled = false;
                                TxtStu_CopyConsultant.Enabled = false;
                                Stu_ZhongJie.Enabled = false;
                                Stu_Jingwai.Enabled = false;
                                Stu_ZengSong.Enabled = false;
                                Stu_JinGong.Enabled = false;
                                Stu_IELTS.Enabled = false;
                                Stu_TOEFL.Enabled = false;
                                Stu_GRE.Enabled = false;
                                Stu_GMAT.Enabled = false;
                                Stu_SAT.Enabled = false;
                                Stu_SSAT.Enabled = false;
                                Stu_SLEP.Enabled = false;
                                Stu_OTHER.Enabled = false;
                                Stu_Records.Enabled = false;
                                Stu_JuQian.Enabled = false;
                                Stu_Working.Enabled = false;
                                Stu_WorkPlace.Enabled = false;
                                Stu_father_name.Enabled = false;
                                Stu_Mon_name.Enabled = false;
                                TxtStu_father_Phone.Enabled = false;
                                TxtStu_Mon_Phone.Enabled = false;
                                Stu_father_workplace.Enabled = false;
                                Stu_Mon_workplace.Enabled = false;
                                TxtStu_BuChong.Enabled = false;
                                Button1.Enabled = false;


                                // Sub_ctrl values from every grant row are joined with a trailing
                                // '|'. Example: rows holding Student_up, an empty value and
                                // Student_down give "Student_up|Student_down|", which splits into
                                // three pieces, the last one empty.
                                string s = "";
                                for (int i = 0; i < Dtytr.Rows.Count; i++)
                                {
                                    if (Dtytr.Rows[i]["Sub_ctrl"].ToString() != "")
                                    {
                                        s = s + Dtytr.Rows[i]["Sub_ctrl"].ToString() + "|";
                                    }
                                }
                                // The bound Length - 1 drops the empty piece after the trailing
                                // separator, so in the example i runs over 0 and 1 only. A
                                // Sub_ctrl that itself contains '|' is split into several names.
                                for (int i = 0; i < s.Split('|').Length - 1; i++)
                                {
                                    // Student_up enables every form field and Button1;
                                    // Student_down enables only GridView1. Unknown names are
                                    // ignored, and a repeated name just sets the same flags again.
                                    if (s.Split('|')[i].ToString() == "Student_up")
                                    {
                                        TxtStu_Name.Enabled = true;
                                        TxtStu_Phone.Enabled = true;
                                        Stu_Gread.Enabled = true;
                                        Stu_XueLi.Enabled = true;
                                        TxtStu_FromSchool.Enabled = true;
                                        TxtStu_Professional.Enabled = true;
                                        TxtStu_FromSchool1.Enabled = true;
                                        TxtStu_Professional1.Enabled = true;
                                        Stu_GPA.Enabled = true;
                                        Stu_HuKOU.Enabled = true;
                                        Stu_HuZhao.Enabled = true;
                                        TxtStu_Card.Enabled = true;
                                        TxtStu_Address.Enabled = true;
                                        TxtStu_QQ.Enabled = true;
                                        TxtStu_ResourcesDate.Enabled = true;
                                        TxtStu_Resources.Enabled = true;
                                        if (TxtStu_Introducer != null) { TxtStu_Introducer.Enabled = true; }
                                        TxtStu_ContractAdviser.Enabled = true;
                                        TxtStu_Signingtime.Enabled = true;
                                        TxtStu_ForeignCountry.Enabled = true;
                                        TxtStu_Studytime.Enabled = true;
                                        TxtStu_ApplyType.Enabled = true;
                                        TxtStu_ApplyCourse.Enabled = true;
                                        TxtStu_NO.Enabled = true;
                                        TxtStu_CopyConsultant.Enabled = true;
                                        Stu_ZhongJie.Enabled = true;
                                        Stu_Jingwai.Enabled = true;
                                        Stu_ZengSong.Enabled = true;
                                        Stu_JinGong.Enabled = true;
                                        Stu_IELTS.Enabled = true;
                                        Stu_TOEFL.Enabled = true;
                                        Stu_GRE.Enabled = true;
                                        Stu_GMAT.Enabled = true;
                                        Stu_SAT.Enabled = true;
                                        Stu_SSAT.Enabled = true;
                                        Stu_SLEP.Enabled = true;
                                        Stu_OTHER.Enabled = true;
                                        Stu_Records.Enabled = true;
                                        Stu_JuQian.Enabled = true;
                                        Stu_Working.Enabled = true;
                                        Stu_WorkPlace.Enabled = true;
                                        Stu_father_name.Enabled = true;
                                        Stu_Mon_name.Enabled = true;
                                        TxtStu_father_Phone.Enabled = true;
                                        TxtStu_Mon_Phone.Enabled = true;
                                        Stu_father_workplace.Enabled = true;
                                        Stu_Mon_workplace.Enabled = true;
                                        TxtStu_BuChong.Enabled = true;
                                        Button1.Enabled = true;
                                    }
                                    else if (s.Split('|')[i].ToString() == "Student_down")
                                    {
                                        // Grid access is granted separately from field editing, so
                                        // a user can get one without the other.
                                        GridView1.Enabled = true;
                                    }
                                }
                            }
                            else if (aspxfilename == "N25_APP_Student_Detail.aspx")
                            {
                                // The four print buttons must exist as Button controls; each is
                                // disabled first and then re-enabled only by its own grant name.
                                Button Btn_Print_1 = (Button)page.FindControl("Btn_Print_1");
                                Button Btn_Print_2 = (Button)page.FindControl("Btn_Print_2");
                                Button Btn_Print_3 = (Button)page.FindControl("Btn_Print_3");
                                Button Btn_Print_All = (Button)page.FindControl("Btn_Print_All");

                                Btn_Print_1.Enabled = false;
                                Btn_Print_2.Enabled = false;
                                Btn_Print_3.Enabled = false;
                                Btn_Print_All.Enabled = false;

                                // Same joining and trailing-separator handling as on the modify
                                // page.
                                string s = "";
                                for (int i = 0; i < Dtytr.Rows.Count; i++)
                                {
                                    if (Dtytr.Rows[i]["Sub_ctrl"].ToString() != "")
                                    {
                                        s = s + Dtytr.Rows[i]["Sub_ctrl"].ToString() + "|";
                                    }
                                }
                                for (int i = 0; i < s.Split('|').Length - 1; i++)
                                {
                                    // Print_Student, Print_School, Print_ZongHe and Print_All each
                                    // turn on exactly one button; Print_All does not imply the
                                    // other three.
                                    if (s.Split('|')[i].ToString() == "Print_Student")
                                    {
                                        Btn_Print_1.Enabled = true;
                                    }
                                    else if (s.Split('|')[i].ToString() == "Print_School")
                                    {
                                        Btn_Print_2.Enabled = true;
                                    }
                                    else if (s.Split('|')[i].ToString() == "Print_ZongHe")
                                    {
                                        Btn_Print_3.Enabled = true;
                                    }
                                    else if (s.Split('|')[i].ToString() == "Print_All")
                                    {
                                        Btn_Print_All.Enabled = true;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // A kind 0 user with no grant row for this page gets the refusal message
                        // and the response ends.
                        page.Response.Write("抱歉,你无权访问此页面！！");
                        page.Response.End();
                    }
                }
                else if (user_type == "1")
                {
                    // Kind 1 users pass if the page is registered at all; the empty branch means
                    // they get the page exactly as built, with every field left enabled.
                    DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "     where menuID in(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  ");
                    if (Dtytr.Rows.Count > 0)
                    {

                    }
                    else
                    {
                        page.Response.Write("抱歉,你无权访问此页面！！");
                        page.Response.End();
                    }
                }
            }
        }
        #region 以前的

        /// <summary>
        /// Earlier login handler: the same checks, value mapping and cookies as Init, but the
        /// success script sends the browser to index.aspx instead of admin_index.aspx.
        /// </summary>
        public static void Init1()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            Page page = HttpContext.Current.Handler as Page;
            HttpContext context = HttpContext.Current;
            TextBox user_name = page.FindControl("user_name") as TextBox;
            TextBox user_password = page.FindControl("user_password") as TextBox;
            DropDownList user_type = page.FindControl("user_type") as DropDownList;
            UpdatePanel UpdatePanel1 = page.FindControl("UpdatePanel1") as UpdatePanel;
            CheckBox CheckBox1 = page.FindControl("CheckBox1") as CheckBox;

            int timeout;
            // Same timeout rule as Init: 72000 seconds when checked, and with the box clear the
            // cookies stay session cookies because every Expires assignment is guarded.
            if (CheckBox1.Checked)
            {
                timeout = 3600 * 20;
            }
            else
            {
                timeout = 1;
            }
            DataTable Dtytr;
            // Value "1" looks for Tea_type 1, value "2" for Tea_type 0, as in Init.
            if (user_type.SelectedValue == "1")
            {
                Dtytr = D1_SQL.DataTable("select * from N25_Basic_Teacher where  TeaItemNO='" + SqlText(user_name.Text) + "' and Teapwd='" + SqlText(user_password.Text) + "' and Tea_type=1 ");
                if (Dtytr.Rows.Count > 0)
                {
                    HttpCookie userCookie = new HttpCookie("UserId");
                    userCookie.Value = Dtytr.Rows[0]["TeaId"].ToString();
                    if (CheckBox1.Checked) userCookie.Expires = DateTime.Now.AddSeconds(timeout);//存储周期
                    HttpCookie typeCookie = new HttpCookie("Usertype");
                    typeCookie.Value = "1";
                    if (CheckBox1.Checked) typeCookie.Expires = DateTime.Now.AddSeconds(timeout); ;//存储周期
                    HttpCookie nameCookie = new HttpCookie("UserName");
                    nameCookie.Value = HttpUtility.UrlEncode(Dtytr.Rows[0]["TeaName"].ToString());
                    if (CheckBox1.Checked) nameCookie.Expires = DateTime.Now.AddSeconds(timeout);//存储周期
                    page.Response.Cookies.Add(userCookie);
                    page.Response.Cookies.Add(typeCookie);
                    page.Response.Cookies.Add(Cyvinia.GetUser.Sign(userCookie, typeCookie));
                    page.Response.Cookies.Add(nameCookie);
                    // Only this target page separates the result from Init.
                    FastPaging.ExeScript(page, UpdatePanel1, "window.location.href='index.aspx';");
                }
                else
                {
                    // Failed login shows the same jAlert message and calls ffx, without writing
                    // cookies.
                    FastPaging.ExeScript(page, UpdatePanel1, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            else if (user_type.SelectedValue == "2")
            {
                Dtytr = D1_SQL.DataTable("select * from N25_Basic_Teacher where  TeaItemNO='" + SqlText(user_name.Text) + "' and Teapwd='" + SqlText(user_password.Text) + "' and Tea_type=0 ");
                if (Dtytr.Rows.Count > 0)
                {
                    HttpCookie userCookie = new HttpCookie("UserId");
                    userCookie.Value = Dtytr.Rows[0]["TeaId"].ToString();
                    if (CheckBox1.Checked) userCookie.Expires = DateTime.Now.AddSeconds(timeout );//存储周期
                    HttpCookie typeCookie = new HttpCookie("Usertype");
                    typeCookie.Value = "2";
                    if (CheckBox1.Checked) typeCookie.Expires = DateTime.Now.AddSeconds(timeout );//存储周期
                    HttpCookie nameCookie = new HttpCookie("UserName");
                    nameCookie.Value = HttpUtility.UrlEncode(Dtytr.Rows[0]["TeaName"].ToString());
                    if (CheckBox1.Checked) nameCookie.Expires = DateTime.Now.AddSeconds(timeout);//存储周期
                    page.Response.Cookies.Add(userCookie);
                    page.Response.Cookies.Add(typeCookie);
                    page.Response.Cookies.Add(Cyvinia.GetUser.Sign(userCookie, typeCookie));
                    page.Response.Cookies.Add(nameCookie);
                    FastPaging.ExeScript(page, UpdatePanel1, "window.location.href='index.aspx';");
                }
                else
                {
                    FastPaging.ExeScript(page, UpdatePanel1, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }

        }
        /// <summary>
        /// Earlier page gate: the same rights logic as start_index, but unsigned users go to
        /// index_login.aspx, and only leftframe.aspx, mainframe.aspx and index.aspx are exempt from
        /// the rights check.
        /// </summary>
        public static void start_index1()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            Page page = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(page.Request))
            {
                // Folder detection works as in start_index; only the login page name differs.
                string rootpath = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string filename = "";
                if (rootpath != "")
                {
                    filename = "~/index_login.aspx";
                }
                else
                {
                    filename = "index_login.aspx";
                }
                page.Response.Redirect(filename);
            }
            else
            {
                string aspxfilename = Path.GetFileName(page.Request.Path);
                // The admin frame pages are not in this list, so here they go through the rights
                // check like any other page.
                if (aspxfilename !="leftframe.aspx" && aspxfilename != "mainframe.aspx" && aspxfilename != "index.aspx")
                {


                    string user_type = "";
                    // Account kind is read by TeaId from the UserId cookie; the Usertype cookie is
                    // not consulted.
                    DataTable Dtytrn = D1_SQL.DataTable("select Tea_type from N25_Basic_Teacher  where TeaId='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                    if (Dtytrn.Rows.Count > 0)
                    {
                        user_type = Dtytrn.Rows[0][0].ToString();
                    }
                    if (user_type == "0")
                    {
                        // The grant check joins on user_partid, while the visibility query below
                        // joins on user_page, matching start_index.
                        DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "  inner join N25_User_Manage on user_partid=menuID " + "  where menuID=(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  and  user_teaid='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                        if (Dtytr.Rows.Count > 0)
                        {
                            DataTable Dtytr1 = D1_SQL.DataTable(" select menubutton from  quanxian" + "   where menuParentID= (select menuID from quanxian where page='" + SqlText(aspxfilename) + "') ");
                            if (Dtytr1.Rows.Count > 0)
                            {
                                // Hide-all pass before the grant-driven show pass, with the same
                                // cast rules: chkpanel and btnSearch as HtmlGenericControl,
                                // anything else as Button.
                                for (int i = 0; i < Dtytr1.Rows.Count; i++)
                                {
                                    if (Dtytr1.Rows[i]["menubutton"].ToString()=="chkpanel")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = false; }
                                    }
                                    else if (Dtytr1.Rows[i]["menubutton"].ToString() == "btnSearch")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = false; }
                                    }
                                    else
                                    {
                                        Button chk = (Button)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = false; }
                                    }
                                }
                                // ctl_panel is hidden only when the page has child entries.
                                HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                if (panel != null) { panel.Visible = false; }
                            }
                            // Granted controls for this user under the current page, used to undo
                            // the hiding above.
                            DataTable Dtytr11 = D1_SQL.DataTable("select * from  quanxian" + " inner join  N25_User_Manage on user_page=menuID " + " where menuParentID= (select menuID from quanxian" + " where page='" + SqlText(aspxfilename) + "') and user_teaid='" + SqlText(page.Request.Cookies["UserId"].Value) + "'");
                            if (Dtytr11.Rows.Count > 0)
                            {
                                for (int i = 0; i < Dtytr11.Rows.Count; i++)
                                {
                                    if (Dtytr11.Rows[i]["menubutton"].ToString()=="chkpanel")
                                    {
                                        HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                        if (panel != null) { panel.Visible = true; }
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr11.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }

                                    }
                                    else if (Dtytr11.Rows[i]["menubutton"].ToString() == "btnSearch")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr11.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                    else
                                    {
                                        Button chk = (Button)page.FindControl(Dtytr11.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                        //如果有编辑权限盖出数据录入面板
                                        if (Dtytr11.Rows[i]["menubutton"].ToString() == "btnAdd" || Dtytr11.Rows[i]["menubutton"].ToString() == "btnModify" || Dtytr11.Rows[i]["menubutton"].ToString() == "btnDelete")
                                        {
                                            // Edit grants also reveal the data entry panel, as the
                                            // comment above says.
                                            HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                            if (panel != null) { panel.Visible = true; }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Refusal ends the response after writing the message.
                            page.Response.Write("抱歉,你无权访问此页面！！");
                            page.Response.End();
                        }
                    }
                    else if (user_type == "1")
                    {
                        // Kind 1 needs only the page's quanxian entry; all of its child controls
                        // and ctl_panel are then shown.
                        DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "     where menuID=(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  ");
                        if (Dtytr.Rows.Count > 0)
                        {
                            DataTable Dtytr1 = D1_SQL.DataTable(" select menubutton from  quanxian" + "   where menuParentID= (select menuID from quanxian where page='" + SqlText(aspxfilename) + "') ");
                            if (Dtytr1.Rows.Count > 0)
                            {
                                for (int i = 0; i < Dtytr1.Rows.Count; i++)
                                {
                                    if (Dtytr1.Rows[i]["menubutton"].ToString() == "chkpanel")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                    else if (Dtytr1.Rows[i]["menubutton"].ToString() == "btnSearch")
                                    {
                                        HtmlGenericControl chk = (HtmlGenericControl)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                    else
                                    {
                                        Button chk = (Button)page.FindControl(Dtytr1.Rows[i]["menubutton"].ToString());
                                        if (chk != null) { chk.Visible = true; }
                                    }
                                }
                                HtmlGenericControl panel = (HtmlGenericControl)page.FindControl("ctl_panel");
                                if (panel != null) { panel.Visible = true; }
                            }
                        }
                        else
                        {
                            // A page missing from quanxian is refused for kind 1 as well.
                            page.Response.Write("抱歉,你无权访问此页面！！");
                            page.Response.End();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Earlier sub-page gate: a sign-in check that sends users to index_login.aspx, followed
        /// only by the access decision of start_index_subpage, with no enabling or disabling of
        /// fields.
        /// </summary>
        public static void start_index_subpage1()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            Page page = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(page.Request))
            {
                string rootpath = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string filename = "";
                if (rootpath != "")
                {
                    filename = "~/index_login.aspx";
                }
                else
                {
                    filename = "index_login.aspx";
                }
                page.Response.Redirect(filename);
            }
            else
            {
                string aspxfilename = Path.GetFileName(page.Request.Path);
                string user_type = "";
                // Account kind by TeaId, as in the other gates.
                DataTable Dtytrn = D1_SQL.DataTable("select Tea_type from N25_Basic_Teacher  where TeaId='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                if (Dtytrn.Rows.Count > 0)
                {
                    user_type = Dtytrn.Rows[0][0].ToString();
                }
                if (user_type == "0")
                {
                    // menuID in (...) accepts every quanxian row with this page name, so
                    // duplicates do not raise an error.
                    DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "  inner join N25_User_Manage on user_page=menuID " + "   where menuID in (select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  and  user_teaid='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                    if (Dtytr.Rows.Count > 0)
                    {
                      
                    }
                    else
                    {
                        page.Response.Write("抱歉,你无权访问此页面！！");
                        page.Response.End();
                    }
                }
                else if (user_type == "1")
                {
                    // Kind 1 passes when any quanxian row names the page.
                    DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "     where menuID in (select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  ");
                    if (Dtytr.Rows.Count > 0)
                    {

                    }
                    else
                    {
                        page.Response.Write("抱歉,你无权访问此页面！！");
                        page.Response.End();
                    }
                }
            }
        }
        /// <summary>
        /// Same as start_index_subpage1 except that both rights queries compare menuID with =, so
        /// the page name must map to a single quanxian row or SQL Server raises an error for the
        /// subquery.
        /// </summary>
        public static void start_index_subpage_detail()
        {
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            Page page = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(page.Request))
            {
                string rootpath = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string filename = "";
                if (rootpath != "")
                {
                    filename = "~/index_login.aspx";
                }
                else
                {
                    filename = "index_login.aspx";
                }
                page.Response.Redirect(filename);
            }
            else
            {
                string aspxfilename = Path.GetFileName(page.Request.Path);
                string user_type = "";
                // Account kind by TeaId; a missing teacher row leaves user_type empty.
                DataTable Dtytrn = D1_SQL.DataTable("select Tea_type from N25_Basic_Teacher  where TeaId='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                if (Dtytrn.Rows.Count > 0)
                {
                    user_type = Dtytrn.Rows[0][0].ToString();
                }
                if (user_type == "0")
                {
                    // Grant lookup through user_page for this user and page.
                    DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "  inner join N25_User_Manage on user_page=menuID " + "   where menuID=(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  and  user_teaid='" + SqlText(page.Request.Cookies["UserId"].Value) + "' ");
                    if (Dtytr.Rows.Count > 0)
                    {

                    }
                    else
                    {
                        // No grant ends the response with the refusal message.
                        page.Response.Write("抱歉,你无权访问此页面！！");
                        page.Response.End();
                    }
                }
                else if (user_type == "1")
                {
                    // Kind 1 only needs the page to be registered.
                    DataTable Dtytr = D1_SQL.DataTable("select * from   quanxian" + "     where menuID=(select menuID from quanxian" + "    where page='" + SqlText(aspxfilename) + "')" + "  ");
                    if (Dtytr.Rows.Count > 0)
                    {

                    }
                    else
                    {
                        page.Response.Write("抱歉,你无权访问此页面！！");
                        page.Response.End();
                    }
                }
            }
        }
        #endregion 


        #region 退出登录
        /// <summary>
        /// Signs the user out. It overwrites every cookie the request carried with an empty one
        /// that expired a day ago, then shows an alert and replaces the location with
        /// index_login.aspx.
        /// </summary>
        public static void log_out1()
        {
            Page page = HttpContext.Current.Handler as Page;
            HttpCookie myCookie; string name;
            // The count is read once; the loop indexes the request collection and only adds to the
            // response collection, so the count cannot change while it runs.
            int counter = page.Request.Cookies.Count;
            for (int i = 0; i < counter; i++)
            {
                name = page.Request.Cookies[i].Name;
                // A new cookie under the same name with an Expires in the past tells the browser
                // to drop its copy; its value is empty, so no old data is sent back.
                myCookie = new HttpCookie(name);

                myCookie.Expires = DateTime.Now.AddDays(-1);
                page.Response.Cookies.Add(myCookie);

            }
            // Registered as a startup script, so it runs once the page loads;
            // window.location.replace swaps out the current history entry, so the back button does
            // not return to the signed-out page.
            page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script>alert('您已经成功退出系统!!');window.location.replace(\"index_login.aspx\");</script>");

        }
        #endregion
        //销售
        public void dlist_teacher(DropDownList d1)
        {
            // Its placeholder value is "00", unlike the empty string the other lists use, so
            // callers must test for "00" to detect that nothing was chosen. Teachers are filtered
            // on Tea_type 0, the same column and value the login uses for kind 0 accounts.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择教师...", "00"));
            // distinct removes repeated id and name pairs. In every list below, ItemArray[1]
            // becomes the visible text and ItemArray[0] the value.
            DataTable dt = db.DataTable("select  distinct TeaId,TeaName  from N25_Basic_Teacher where Tea_type=0");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //文案
        public void dlist_wenan(DropDownList d1)
        {
            // Clears the list and adds an empty placeholder, so loading again never duplicates
            // entries and an unchosen list posts an empty value.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            // Lists people of TeaType 2 with the text "department---name" and TeaId as the value,
            // ordered by department id; the inner join drops anyone whose Tea_Dep has no
            // department row.
            DataTable dt = db.DataTable("select   TeaId,TeaDepName+'---'+TeaName  from N25_Basic_Teacher inner join N25_Basic_Depment on  TeaDepId=Tea_Dep where TeaType=2  order by TeaDepId   ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //文案重载
        public void dlist_wenan(DropDownList d1, string teaid)
        {
            // Overload that loads a single person by TeaId in the same format, which lets a page
            // show only the currently assigned person; an unknown id leaves just the placeholder.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select   TeaId,TeaDepName+'---'+TeaName  from N25_Basic_Teacher inner join N25_Basic_Depment on  TeaDepId=Tea_Dep where  TeaId='" + SqlText(teaid) + "'  order by TeaDepId    ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        /// <summary>
        /// Same layout as dlist_wenan for TeaType 1; GetSqlString_N25_APP_Student_admin treats
        /// departments of type 1 as the Stu_ContractAdviser role.
        /// </summary>
        public void dlist_xiaoshou(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select   TeaId,TeaDepName+'---'+TeaName  from N25_Basic_Teacher inner join N25_Basic_Depment on  TeaDepId=Tea_Dep where TeaType=1 order by TeaDepId   ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //选材
        public void dlist_cailiao(DropDownList d1)
        {
            // Same layout for TeaType 3, the type the admin query builder links to Stu_cailiao.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select   TeaId,TeaDepName+'---'+TeaName  from N25_Basic_Teacher inner join N25_Basic_Depment on  TeaDepId=Tea_Dep where TeaType=3 order by TeaDepId   ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //客服
        public void dlist_kefu(DropDownList d1)
        {
            // Same layout for TeaType 4, the type the admin query builder links to Stu_kefu.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select   TeaId,TeaDepName+'---'+TeaName  from N25_Basic_Teacher inner join N25_Basic_Depment on  TeaDepId=Tea_Dep where TeaType=4 order by TeaDepId   ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        //部门
        public void dlist_dep(DropDownList d1)
        {
            // Department list: the value is TeaDepId and the text TeaDepName; that id is what
            // GetSqlString_N25_APP_Student_admin looks up for its depment argument.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select  distinct TeaDepId,TeaDepName  from N25_Basic_Depment ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        //角色
        public void dlist_Role(DropDownList d1)
        {
            // Role list: the value is RoleId and the text RoleName, with distinct removing
            // repeated pairs.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select  distinct RoleId,RoleName  from N25_Role ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //附属院校
        public void dlist_country(DropDownList d1)
        {
            // The value here is the school name itself rather than an id, while the text prefixes
            // the department with '--'; a stored Sch_Name therefore selects the matching entry
            // directly.
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select   Sch_Name,TeaDepName+'--'+Sch_Name  from N25_Basic_Schoollist inner join N25_Basic_Depment on TeaDepId=Sch_dep order by TeaDepId ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        public void dlist_yongjin(DropDownList d1)
        {
            // No placeholder: the first row becomes the default selection, and an empty table
            // leaves the list with no items at all.
            d1.Items.Clear();
            // The same column is selected twice, so text and value are identical.
            DataTable dt = db.DataTable("select   YongJin,YongJin  from N25_Basic_YongJIN ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        public void dlist_hezuo(DropDownList d1)
        {
            // No placeholder, so a form using this list always posts one of the stored values
            // unless the table is empty.
            d1.Items.Clear();
            DataTable dt = db.DataTable("select   HZF_Static,HZF_Static  from N25_Basic_HeZuo ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        public void dlist_AppChannel(DropDownList d1)
        {
            // Without a placeholder, for forms where a channel must be picked; dlist_AppChannel1
            // is the variant with an empty first entry.
            d1.Items.Clear();
            DataTable dt = db.DataTable("select   AppChannel,AppChannel  from N25_Basic_AppChannel ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        /// <summary>
        /// Same rows as dlist_AppChannel with the empty placeholder first, so a search form can
        /// post no channel at all.
        /// </summary>
        public void dlist_AppChannel1(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            DataTable dt = db.DataTable("select   AppChannel,AppChannel  from N25_Basic_AppChannel ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        public void dlist_JingWai(DropDownList d1)
        {
            // Text and value are the same column, and the first row is preselected.
            d1.Items.Clear();
            DataTable dt = db.DataTable("select   JWFWF,JWFWF  from N25_Basic_JingWai ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        public void dlist_Hotel(DropDownList d1)
        {
            // Text equals value; no placeholder, so the first stored entry is the default.
            d1.Items.Clear();
            DataTable dt = db.DataTable("select   Hotel,Hotel  from N25_Basic_Hotel ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //签证状态
        public void dlist_SignStatic(DropDownList d1)
        {
            // Visa status values with no placeholder, so the first one is preselected on a new
            // form.
            d1.Items.Clear();
            DataTable dt = db.DataTable("select   SignStatic,SignStatic  from N25_Basic_SignStatic ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        public void dlist_LuQu(DropDownList d1)
        {
            // Admission status values, text equal to value, first entry preselected.
            d1.Items.Clear();
            DataTable dt = db.DataTable("select   LuQuStatic,LuQuStatic  from N25_Basic_LuQu ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        public void dlist_zhongjie(DropDownList d1)
        {
            // Text and value both come from ZJFWF; no placeholder.
            d1.Items.Clear();
            DataTable dt = db.DataTable("select   ZJFWF,ZJFWF  from N25_Basic_zhongjie ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        //截客渠道
        public void dlist_Resources(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            // Ordered by ResId, so the list keeps the order the entries were stored in rather than
            // text order.
            DataTable dt = db.DataTable("select   Resources,Resources  from N25_Basic_Resources order by ResId   ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //学历
        public void dlist_XueLi(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            // Ordered by Id for the same reason; the text is stored as both value and label.
            DataTable dt = db.DataTable("select   XueLi,XueLi  from N25_Basic_XueLi order by Id ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        //进程
        public void dlist_JunGong(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            // No order by, so the entries come back in whatever order the database returns them.
            DataTable dt = db.DataTable("select   Jungong,Jungong  from N25_Basic_JunGong ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
        public void dlist_Type(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            // Type names with an empty placeholder; value and label are the same.
            DataTable dt = db.DataTable("select   TypeName,TypeName  from N25_Basic_Type ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        public void dlist_liuxuetime(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new System.Web.UI.WebControls.ListItem("请选择...", ""));
            // Values come from existing student rows, so the list grows as new study times are
            // entered. distinct removes repeats, and the != '' test drops blanks; NULL rows also
            // drop out because a comparison with NULL is never true.
            DataTable dt = db.DataTable("select distinct   Stu_Studytime,Stu_Studytime  from N25_APP_Student where Stu_Studytime!='' ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    d1.Items.Add(new System.Web.UI.WebControls.ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
        }


        /// <summary>
        /// Builds HTML table rows for one student's applications from N25_App_School, with every
        /// database value HTML-encoded before it goes into the markup. Returns an empty string when
        /// the student has no applications.
        /// </summary>
        public string Require_School(string StuId)
        {
            StringBuilder H3 = new StringBuilder();
            DataTable Dty = db.DataTable("select * from N25_App_School where Req_StuId='" + SqlText(StuId) + "'");
            if (Dty.Rows.Count > 0)
            {
                for (int j = 0; j < Dty.Rows.Count; j++)
                {
                    // Each application adds a heading row, then rows for country and school name,
                    // major and visa school, channel with admission and visa status, and lodging
                    // with payment and commission status.
                    H3.Append("<tr><td align='left' colspan='10'>申请情况</td></tr><tr><td class='lbl'>申请国家</td><td align='center' colspan='3' ><asp:TextBox ID='TxtStu_AppCountry'   runat='server' ReadOnly='true' Style='border: 0px' Width='60px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_AppCountry"].ToString()) + "</asp:TextBox></td> ");
                    H3.Append("<td class='lbl'>申请学校名称</td><td align='center' colspan='5'><asp:TextBox ID='TxtStu_AppSchName' runat='server' ReadOnly='true' Style='border: 0px'  Width='320px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_AppSchName"].ToString()) + "</asp:TextBox></td>");
                    H3.Append("</tr>");
                    H3.Append("<tr><td class='lbl'>申请专业</td><td align='center'colspan='3' ><asp:TextBox ID='TxtStu_AppChannel' runat='server' ReadOnly='true' Style='border: 0px'  Width='60px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_AppProfessional"].ToString()) + "</asp:TextBox></td>");
                    H3.Append("<td class='lbl'>签证院校</td><td align='center' colspan='5'><asp:TextBox ID='TxtStu_School' runat='server' ReadOnly='true' Style='border: 0px'  Width='320px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_School"].ToString()) + "</asp:TextBox></td>");
                    H3.Append("</tr>");
                    H3.Append("<tr><td class='lbl'>申请渠道</td><td align='center' colspan='2'><asp:TextBox ID='TxtStu_LuQu'       runat='server' ReadOnly='true' Style='border: 0px'  Width='130px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_AppChannel"].ToString()) + "</asp:TextBox></td>");
                    H3.Append("<td class='lbl'>录取状态</td><td align='center' colspan='2'><asp:TextBox ID='TxtStu_LuQuTime'    runat='server' ReadOnly='true' Style='border: 0px'  Width='110px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_AppStatic"].ToString()) + "</asp:TextBox></td>");
                    H3.Append("<td class='lbl'>签证状态</td><td align='center' colspan='3'><asp:TextBox ID='TxtStu_Tuition'    runat='server' ReadOnly='true' Style='border: 0px'  Width='175px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_SignStatic"].ToString()) + "</asp:TextBox></td></tr>");
                    H3.Append("<tr><td class='lbl'>接机住宿</td><td align='center' colspan='2'><asp:TextBox ID='TxtStu_LuQu'       runat='server' ReadOnly='true' Style='border: 0px'  Width='130px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_hotal"].ToString()) + "</asp:TextBox></td>");
                    H3.Append("<td class='lbl'>费用支付状态</td><td align='center' colspan='2'><asp:TextBox ID='TxtStu_LuQuTime'    runat='server' ReadOnly='true' Style='border: 0px'  Width='110px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_zhifuStatic"].ToString()) + "</asp:TextBox></td>");
                    H3.Append("<td class='lbl'>佣金状态</td><td align='center' colspan='3'><asp:TextBox ID='TxtStu_Tuition'    runat='server' ReadOnly='true' Style='border: 0px'  Width='175px'>" + HttpUtility.HtmlEncode(Dty.Rows[j]["Stu_yjStatic"].ToString()) + "</asp:TextBox></td></tr>");
                }
            }
            return H3.ToString();
        }
        /// <summary>
        /// Renders all school applications of one student as an HTML table whose rows call the
        /// page's fft with the application id when clicked. When the student has none, it returns a
        /// header-only table with a generic title instead.
        /// </summary>
        public string Get_data(string recid)
        {
            StringBuilder H3 = new StringBuilder();
            StringBuilder H6 = new StringBuilder();
            // The inner join keeps only applications whose Req_StuId matches a student row; recid
            // is the student id, not an application id.
            string SqlStr = "select * from  N25_App_School inner join N25_APP_Student on StuId=Req_StuId where Req_StuId='" + SqlText(recid) + "' ";

            DataTable dt = db.DataTable(SqlStr);
            if (dt.Rows.Count > 0)
            {
                // The title uses the first row's student name, and the first row's Req_ID goes
                // into a hidden input with id TextBox1 for page script to read.
                H3.Append("<table border='0'cellpadding='0' cellspacing='0'     ><tr><td align='left' >学生 " + HttpUtility.HtmlEncode(dt.Rows[0]["Stu_Name"].ToString()) + "---学校申请详细<input id='TextBox1' type='hidden' value='" + dt.Rows[0]["Req_ID"].ToString() + "'   ></asp:TextBox></td><tr><td>");
                // The header row has eleven columns, including the reserved cost column, and each
                // data row below fills the same eleven in the same order.
                H3.Append("<table border='0' class='gvHeader'  style='border-right: solid 1px Gray;border-bottom: solid 1px Gray; border-top: solid 1px Gray; border-left: solid 1px Gray;' cellpadding='0' cellspacing='0'  width='100%' ><tr style='background-color: #BCD2EE;' ><td style='width:80px;height:35px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center'>序号</div></td><td  align='center' style='width:250px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center'  >申请学校名称</div></td>");
                H3.Append(" <td  style='width:180px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center' >申请专业</div></td><td align='center' style='width:200px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center' >录取状态</div></td>");
                H3.Append("<td align='center' style='width:200px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center' >签证状态</div></td><td style='width:250px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' align='center'><div align='center' >签证院校</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center' >申请渠道</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center'>接机住宿</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center' >预留费用</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center' >费用支付状态</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 0px Gray'><div align='center' >佣金状态</div></td></tr>");
                string ss = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Stu_LuQuTime is parsed for every row; an empty or NULL value turns into ""
                    // and makes DateTime.Parse throw FormatException. A date that prints as
                    // 1900-1-1 gives an empty ss, any other gives its short date text.
                    if (DateTime.Parse(dt.Rows[i]["Stu_LuQuTime"].ToString()).ToShortDateString() == "1900-1-1")
                    { ss = ""; }
                    else
                    {
                        ss = DateTime.Parse(dt.Rows[i]["Stu_LuQuTime"].ToString()).ToShortDateString();

                    }
                    // j numbers the rows from 1 for the first column.
                    int j = i + 1;




                    // Clicking a row calls fft with that application's Req_ID, and mose_over and
                    // mose_out are the page's hover handlers, so those three functions must exist
                    // in the page.
                    H3.Append("<tr onclick='fft(" + dt.Rows[i]["Req_ID"].ToString() + ")' onmouseout='mose_out(this)' onmouseover='mose_over(this)' class='table1'><td style='width:80px;height:28px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center'>" + j.ToString() + "</div></td><td style='width:250px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'  align='center' >" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_AppSchName"].ToString()) + "</td>");

                    H3.Append(" <td align='center' style='width:180px;overflow-x: hidden;white-space:nowrap;overflow:hidden;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_AppProfessional"].ToString()) + "</div></td><td align='center'style='width:200px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_AppStatic"].ToString()) + "</div></td>");
                    H3.Append("<td align='center'  style='width:200px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_SignStatic"].ToString()) + "</div></td><td style='width:250px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' align='center'><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_School"].ToString()) + "</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' >" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_AppChannel"].ToString()) + "</div</td><td style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' align='center'><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_hotal"].ToString()) + "</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_cost"].ToString()) + "</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray' ><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_zhifuStatic"].ToString()) + "</div></td><td style='width:150px;border-bottom: solid 1px Gray;border-right: solid 0px Gray' align='center'><div align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["Stu_yjStatic"].ToString()) + "</div></td></tr>");
                }
                H3.Append("</td></tr></table>");
            }
            // H3 is empty only when the query returned no rows; the empty case then gets a fixed
            // header-only table.
            if (H3.ToString() == "")
            {
                H6.Append("<table border='0'cellpadding='0' cellspacing='0'     ><tr><td align='left' >学校申请详细</td><tr><td>");
                H6.Append("<table border='0' class='gvHeader' style='border-right: solid 1px Gray;border-bottom: solid 1px Gray; border-top: solid 1px Gray; border-left: solid 1px Gray;'  cellpadding='0' cellspacing='0'  width='100%' ><tr style='background-color: #BCD2EE;' ><td style='width:80px;height:35px;border-bottom: solid 1px Gray; border-right: solid 1px Gray'><div align='center'>序号</div></td><td  align='center' style='width:250px;border-bottom: solid 1px Gray; border-right: solid 1px Gray' >申请学校名称</td>");
                H6.Append(" <td align='center' style='width:180px;border-bottom: solid 1px Gray; border-right: solid 1px Gray' >申请专业</td><td align='center' style='width:200px;border-bottom: solid 1px Gray; border-right: solid 1px Gray' >录取状态</td>");
                H6.Append("<td align='center' style='width:200px;border-bottom: solid 1px Gray; border-right: solid 1px Gray' >签证状态</td><td style='width:250px;border-bottom: solid 1px Gray; border-right: solid 1px Gray' align='center'>签证院校</td><td align='center' style='width:150px;border-bottom: solid 1px Gray; border-right: solid 1px Gray'>申请渠道</td><td align='center' style='width:150px;border-bottom: solid 1px Gray; border-right: solid 1px Gray'><div align='center'>接机住宿</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray;border-right: solid 1px Gray'><div align='center' >预留费用</div></td><td align='center' style='width:150px;border-bottom: solid 1px Gray; border-right: solid 1px Gray'>费用支付状态</td><td align='center' style='width:150px;border-bottom: solid 1px Gray; border-right: solid 0px Gray'>佣金状态</td></tr></table>");
                H6.Append("</td></tr><tr><td>");
                H6.Append("</td></tr></table>");
                return H6.ToString();
            }
            else
            {
                return H3.ToString();
            }
        }

        /// <summary>
        /// Older layout of Get_data. Each application becomes its own nested table with a border,
        /// and the reserved cost column is left out, giving ten columns. The empty case likewise
        /// returns a header-only table.
        /// </summary>
        public string Get_data1(string recid)
        {
            StringBuilder H3 = new StringBuilder();
            StringBuilder H6 = new StringBuilder();
            string SqlStr = "select * from  N25_App_School inner join N25_APP_Student on StuId=Req_StuId where Req_StuId='" + SqlText(recid) + "' ";

            DataTable dt = db.DataTable(SqlStr);
            if (dt.Rows.Count > 0)
            {
                // The title here is generic and does not include the student name; the first
                // Req_ID still goes into the hidden TextBox1 input.
                H3.Append("<table border='1'cellpadding='0' cellspacing='0' style='border-right: lightsteelblue 1px solid; border-top: lightsteelblue 1px solid; border-left: lightsteelblue 1px solid; border-bottom: lightsteelblue 1px solid;'    ><tr><td align='left' >学生信息详细<input id='TextBox1' type='hidden' value='" + dt.Rows[0]["Req_ID"].ToString() + "'   ></asp:TextBox></td><tr><td>");
                H3.Append("<table border='1' class='gvHeader' cellpadding='0' cellspacing='0'  width='100%' ><tr><td style='width:80px'><div align='center'>序号</div></td><td  align='center' style='width:250px' ><div align='center'  >申请学校名称</div></td>");
                H3.Append(" <td  style='width:180px' ><div align='center' >申请专业</div></td><td align='center' style='width:200px' ><div align='center' >录取状态</div></td>");
                H3.Append("<td align='center' style='width:200px' ><div align='center' >签证状态</div></td><td style='width:250px' align='center'><div align='center' >签证院校</div></td><td align='center' style='width:150px'><div align='center' >申请渠道</div></td><td align='center' style='width:150px'><div align='center'>接机住宿</div></td><td align='center' style='width:150px'><div align='center' >费用支付状态</div></td><td align='center' style='width:150px'><div align='center' >佣金状态</div></td></tr></table>");
                H3.Append("</td></tr><tr><td>");
                string ss = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Same parse rule as in Get_data: an empty date value throws.
                    if (DateTime.Parse(dt.Rows[i]["Stu_LuQuTime"].ToString()).ToShortDateString() == "1900-1-1")
                    { ss = ""; }
                    else
                    {
                        ss = DateTime.Parse(dt.Rows[i]["Stu_LuQuTime"].ToString()).ToShortDateString();

                    }
                    int j = i + 1;

                    // Each row is a separate table carrying the same fft click and hover handlers
                    // as in Get_data.
                    H3.Append("<table border='1' onclick='fft(" + dt.Rows[i]["Req_ID"].ToString() + ")' onmouseout='mose_out(this)' onmouseover='mose_over(this)' class='table1' cellpadding='0' cellspacing='0' width='100%'  ><tr><td style='width:80px'><div align='center'>" + j.ToString() + "</div></td><td style='width:250px;height:35px;'  align='center' >" + dt.Rows[i]["Stu_AppSchName"].ToString() + "</td>");

                    H3.Append(" <td align='center' style='width:180px;overflow-x: hidden;white-space:nowrap;overflow:hidden' ><div align='center'>" + dt.Rows[i]["Stu_AppProfessional"].ToString() + "</div></td><td align='center'style='width:200px' ><div align='center'>" + dt.Rows[i]["Stu_AppStatic"].ToString() + "</div></td>");
                    H3.Append("<td align='center'  style='width:200px'><div align='center'>" + dt.Rows[i]["Stu_SignStatic"].ToString() + "</div></td><td style='width:250px' align='center'><div align='center'>" + dt.Rows[i]["Stu_School"].ToString() + "</div></td><td align='center' style='width:150px' >" + dt.Rows[i]["Stu_AppChannel"].ToString() + "</div</td><td style='width:150px' align='center'><div align='center'>" + dt.Rows[i]["Stu_hotal"].ToString() + "</div></td><td align='center' style='width:150px' ><div align='center'>" + dt.Rows[i]["Stu_zhifuStatic"].ToString() + "</div></td><td style='width:150px' align='center'><div align='center'>" + dt.Rows[i]["Stu_yjStatic"].ToString() + "</div></td></tr></table>");
                }
                H3.Append("</td></tr></table>");
            }
            if (H3.ToString() == "")
            {
                H6.Append("<table border='1'cellpadding='0' cellspacing='0' style='border-right: lightsteelblue 1px solid; border-top: lightsteelblue 1px solid; border-left: lightsteelblue 1px solid; border-bottom: lightsteelblue 1px solid;'    ><tr><td align='left' >学生信息详细</td><tr><td>");
                H6.Append("<table border='0' class='gvHeader' cellpadding='0' cellspacing='0'  width='100%' ><tr><td style='width:80px'><div align='center'>序号</div></td><td  align='center' style='width:250px' >申请学校名称</td>");
                H6.Append(" <td align='center' style='width:180px' >申请专业</td><td align='center' style='width:200px' >录取状态</td>");
                H6.Append("<td align='center' style='width:200px' >签证状态</td><td style='width:250px' align='center'>签证院校</td><td align='center' style='width:150px'>申请渠道</td><td align='center' style='width:150px'><div align='center'>接机住宿</div></td><td align='center' style='width:150px'>费用支付状态</td><td align='center' style='width:150px'>佣金状态</td></tr></table>");
                H6.Append("</td></tr><tr><td>");
                H6.Append("</td></tr></table>");
                return H6.ToString();
            }
            else
            {
                return H3.ToString();
            }
        }
        /// <summary>
        /// Deletes one application row by Req_ID and returns a message text for the caller to
        /// display; the id is quoted through SqlText.
        /// </summary>
        public string school_dell(string recid)
        {

            string SQL0 = "delete from  N25_App_School where Req_ID='" + SqlText(recid) + "' ";
            string Str = "0";
            if (!db.ExecuteSql(SQL0))
            {
                Str = "记录删除成功!!";
            }
            else
            {
                Str = "记录删除失败!!";
            }
            return Str;
        }
        ///// <summary>
        ///// 查询代码（管理员）
        ///// </summary>
        ///// <returns></returns>
        public static string GetSqlString_N25_APP_Student_admin(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string shenqingleibie, string shengqingSchool, string shengqingPro, string text4, string liuxuetime, string shengqinqudao, string zixun, string weng, string Stu_JinGong, string sign_time1, string sign_time2, string cailiao, string kefu, string qitijigou,string depment)
        {
            // Turns the search form's filters into a WHERE clause for the student table, or an
            // empty string when no filter is set. The caller prepends the SELECT; the returned
            // text starts with " Where" when it is not empty.
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            StringBuilder sb = new StringBuilder();
            string wheretext = "";
            string cleantesxt = "";
            string cleantesxt1 = "";
            int isdate = 0;
            DateTime d1 = new DateTime();
            FastPaging p0 = new FastPaging();


            // Each filter passes through FastPaging.CleanSQL and adds a clause only when the
            // cleaned text is non-empty. Every clause begins with " And", which is what lets the
            // prefix be cut off at the end.
            cleantesxt = p0.CleanSQL(t1);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Name='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t2);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Phone='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t3);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_ForeignCountry='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t4);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_FromSchool='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t5);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Professional='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t6);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Resources='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t7);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Introducer='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t8);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_NO='" + cleantesxt.ToString() + "'";
            }
            //新增搜索内容
            cleantesxt = p0.CleanSQL(shenqingleibie);
            if (cleantesxt != "")
            {
                // Exact match on the application type.
                wheretext = wheretext + " And Stu_ApplyType='" + cleantesxt.ToString() + "' ";
            }
            cleantesxt = p0.CleanSQL(shengqingSchool);
            if (cleantesxt != "")
            {
                // School, major and channel filters refer to N25_App_School, so they test whether
                // any application of the student matches, through StuId in (...).
                wheretext = wheretext + " And  StuId in( select distinct Req_StuId from N25_App_School  where Stu_AppSchName='" + cleantesxt.ToString() + "' )";
            }
            cleantesxt = p0.CleanSQL(shengqingPro);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And StuId in( select distinct Req_StuId from N25_App_School  where Stu_AppProfessional='" + cleantesxt.ToString() + "' )";
            }
            cleantesxt = p0.CleanSQL(text4);
            if (cleantesxt != "")
            {
                // text4 adds a second test on school name of the same form; when both fields are
                // filled, a student needs applications matching both names.
                wheretext = wheretext + " And  StuId in( select distinct Req_StuId from N25_App_School  where Stu_AppSchName='" + cleantesxt.ToString() + "' )";
            }
            cleantesxt = p0.CleanSQL(liuxuetime);
            if (cleantesxt != "")
            {
                // Study time must match exactly, the same text the study time drop-down offers.
                wheretext = wheretext + " And Stu_Studytime='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(shengqinqudao);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  StuId in( select distinct Req_StuId from N25_App_School  where Stu_AppChannel='" + cleantesxt.ToString() + "' )";
            }
            cleantesxt = p0.CleanSQL(zixun);
            if (cleantesxt != "")
            {
                // Contract adviser and copy consultant are compared with the ids the staff
                // drop-downs post as their values.
                wheretext = wheretext + " And Stu_ContractAdviser='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(weng);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And Stu_CopyConsultant='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(Stu_JinGong);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_JinGong='" + cleantesxt.ToString() + "'";
            }
            // Both bounds are cleaned before any date handling, and the three checks below are
            // mutually exclusive.
            cleantesxt = p0.CleanSQL(sign_time1);
            cleantesxt1 = p0.CleanSQL(sign_time2);
            if (cleantesxt != "" && cleantesxt1 == "")
            {
                // With only one bound given, the clause is an exact match on that date. A value
                // DateTime.TryParse rejects adds nothing, and the cleaned text, not the parsed
                // date, is what goes into the SQL.
                if (DateTime.TryParse(cleantesxt, out d1))
                {
                    wheretext = wheretext + " And Stu_Signingtime= '" + cleantesxt.ToString() + "' ";
                }
            }

            if (cleantesxt == "" && cleantesxt1 != "")
            {
                if (DateTime.TryParse(cleantesxt1, out d1))
                {
                    // Only the second bound given: the same exact match, using that value.
                    wheretext = wheretext + " And Stu_Signingtime= '" + cleantesxt1.ToString() + "' ";
                }
            }

            if (cleantesxt != "" && cleantesxt1 != "")
            {
                if (DateTime.TryParse(cleantesxt, out d1) && DateTime.TryParse(cleantesxt1, out d1))
                {
                    // Both bounds given: an inclusive range, so a start A and an end B become
                    // Stu_Signingtime>= 'A' and Stu_Signingtime<='B'. If either value fails to
                    // parse, no date clause is added.
                    wheretext = wheretext + " And Stu_Signingtime>= '" + cleantesxt.ToString() + "' and Stu_Signingtime<='" + cleantesxt1.ToString() + "'";
                }
            }

            cleantesxt = p0.CleanSQL(cailiao);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_cailiao='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(kefu);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_kefu='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(qitijigou);
            if (cleantesxt != "")
            {
                // A substring match: LIKE with wildcards on both sides, so "ab" finds "xaby".
                wheretext = wheretext + " And  Stu_qitijigou like '%" + cleantesxt.ToString() + "%'";
            }
            cleantesxt = p0.CleanSQL(depment);
            if (cleantesxt != "")
            {
                string deptype = "";
                // The department filter reads which staff role the department holds through its
                // TeaType, quoting the raw depment through SqlText rather than the cleaned text.
                DataTable da0 = D1_SQL.DataTable("select TeaType from N25_Basic_Depment where TeaDepId='" + SqlText(depment) + "' ");
                if (da0.Rows.Count > 0)
                {
                    deptype = da0.Rows[0]["TeaType"].ToString();
                }
                // TeaType 1 to 4 map to contract adviser, copy consultant, cailiao and kefu; the
                // student is kept when that column holds any member of the department. A missing
                // department or any other type adds no clause.
                if (deptype == "1")
                {
                    wheretext = wheretext + " And  Stu_ContractAdviser in ( select TeaId from  N25_Basic_Teacher where Tea_Dep='" + SqlText(depment) + "')";
                }
                else if(deptype=="2")
                {
                    wheretext = wheretext + " And  Stu_CopyConsultant in ( select TeaId from  N25_Basic_Teacher where Tea_Dep='" + SqlText(depment) + "')";
                }
                else if( deptype=="3")
                {
                    wheretext = wheretext + " And  Stu_cailiao in ( select TeaId from  N25_Basic_Teacher where Tea_Dep='" + SqlText(depment) + "')";
                }
                else if( deptype=="4")
                {
                    wheretext = wheretext + " And  Stu_kefu in ( select TeaId from  N25_Basic_Teacher where Tea_Dep='" + SqlText(depment) + "')";
                }
            }

            //结束
            if (wheretext != "")
            {
                // Substring(4) strips the leading " And". Example: only t1 set to Tom gives " And
                // Stu_Name='Tom'", which becomes " Where  Stu_Name='Tom'".
                wheretext = " Where" + wheretext.Substring(4);
            }
            else
            {
            }
            // Empty when no filter applies, so the caller's query then runs unfiltered.
            return wheretext;



        }
        ///// <summary>
        ///// 查询代码（普通用户）
        ///// </summary>
        ///// <returns></returns>
        public static string GetSqlString_N25_APP_Student_user(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string teaid)
        {
            // Builds the WHERE clause for a search by an ordinary user: the eight basic filters of
            // the admin version, followed by a restriction chosen from the searcher's department
            // name.
            SqlServer D1_SQL = new SqlServer("connStr[N25175_School]");
            StringBuilder sb = new StringBuilder();
            //通过教师Id，取得部门id
            string Tea_Dep = "";
            // The department name is fetched, not its id. No teacher row leaves Tea_Dep empty, and
            // the left join turns a missing department into NULL, which also gives an empty
            // string.
            DataTable dt3 = D1_SQL.DataTable("select TeaDepName from N25_Basic_Teacher left join N25_Basic_Depment on TeaDepId=Tea_Dep where TeaId='" + SqlText(teaid) + "'");
            if (dt3.Rows.Count > 0)
            {
                Tea_Dep = dt3.Rows[0][0].ToString();
            }
            string wheretext = "";
            string cleantesxt = "";
            string cleantesxt1 = "";
            int isdate = 0;
            DateTime d1 = new DateTime();
            FastPaging p0 = new FastPaging();
            // Same cleaning and " And" prefix rule as the admin builder, for the eight basic
            // fields only.
            cleantesxt = p0.CleanSQL(t1);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Name='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t2);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Phone='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t3);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_ForeignCountry='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t4);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_FromSchool='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t5);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Professional='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t6);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Resources='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t7);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_Introducer='" + cleantesxt.ToString() + "'";
            }
            cleantesxt = p0.CleanSQL(t8);
            if (cleantesxt != "")
            {
                wheretext = wheretext + " And  Stu_NO='" + cleantesxt.ToString() + "'";
            }

            if(wheretext!="")
            {
                // A department named 文案部 limits results to students whose Stu_CopyConsultant is
                // this user, and 销售部 to students whose Stu_ContractAdviser is this user; the names
                // must match exactly.
                if(Tea_Dep== "文案部")
                {
                    wheretext = " Where" + wheretext.Substring(4) + " and  Stu_CopyConsultant='" + SqlText(teaid) + "'";
                }
                else if (Tea_Dep== "销售部")
                {
                    wheretext = " Where" + wheretext.Substring(4) + " and  Stu_ContractAdviser='" + SqlText(teaid) + "'";

                }
                else
                {

                    // Any other department name, or none, sees every student that matches the
                    // filters.
                    wheretext = " Where" + wheretext.Substring(4);

                }
               
            }
            else
            {
                // With no filters the clause is the restriction alone, or stays empty for other
                // departments; the lowercase where works the same in SQL.
                if (Tea_Dep == "文案部")
                {
                    wheretext = " where  Stu_CopyConsultant='" + SqlText(teaid) + "'";
                   
                }
                else if (Tea_Dep == "销售部")
                {
                    wheretext = " Where   Stu_ContractAdviser='" + SqlText(teaid) + "'";

                }
                else
                {

                    

                }
            }
           

            // The returned text starts with a space and either Where or where, or is empty, so it
            // can be appended straight after a FROM.
            return  wheretext;



        }
        /// <summary>
        /// Cuts str to at most length display units, counting every character above 127 as two
        /// units and all others as one, so wide characters fill the budget twice as fast. A null
        /// str throws at the foreach.
        /// </summary>
        public string CutString1(string str, int length)
        {
            int num1 = 0;
            int num2 = 0;
            foreach (char chr in str)
            {
                // Any character code above 127 counts double, not only CJK text.
                if (chr > 127)
                    num1 = num1 + 2;
                else
                    num1++;
                // Checked before num2 grows, so the character that crosses the limit is excluded.
                // Example: length 4 and "ab" followed by two CJK characters counts 1, 2, 4 and
                // then 6 > 4, giving "ab" plus the first CJK character.
                if (num1 > length)
                {
                    // Nothing is appended to mark the cut, so the result may simply be shorter
                    // than the input.
                    str = str.Substring(0, num2) + "";
                    break;
                }
                num2++;
            }
            // A string that fits within length comes back unchanged; a length of 0 turns any
            // non-empty string into "".
            return str;
        }
        /// <summary>
        /// Doubles each single quote so the value fits inside a '...' literal, and maps null to an
        /// empty string: O'Neil becomes O''Neil. It changes no other character, so it applies only
        /// to values placed between single quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
