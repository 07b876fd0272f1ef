/*
 * Runs sign-in, per-page access checks, sign-out and permission-based hiding of controls for an
 * ASP.NET Web Forms site on SQL Server, and also fills dropdowns and builds WHERE clauses for
 * staff and award searches. Sign-in finds an N25_Teachar_Basic row and writes the UserId, Usertype
 * and UserName cookies, plus a fourth cookie returned by GetUser.Sign. The page guards later
 * accept a request only when GetUser.Signed passes, then read UserId back to fetch Tea_type. For
 * Tea_type 0 they match the page's file name against quanxian, check grants in N25_User_Manage,
 * and hide and re-show named controls through the recursive SetControlsVisible walkers. Sign-out
 * expires every cookie the browser sent. The class keeps no fields, so all state lives in the
 * request, its cookies and the database.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SqlDBOperate;
using System.Text;

namespace Cyvinia
{
    /// <summary>
    /// Most helpers here are static and work on the current HttpContext, but the dlist_ fillers are
    /// instance methods, so a caller needs a quanxian object to use them.
    /// </summary>
    public class quanxian
    {
        /// <summary>
        /// Chooses which control families the SetControls walkers touch. Each walker tests the
        /// value only by equality against a member or against All, and All turns on every branch in
        /// a single pass.
        /// </summary>
        public enum ControlNameEnum
        {
            Panel,   //面板
            TextBox,    //文本框
            Button,     //按钮
            CheckBox,   //复选框
            ListControl,    //列表控件
            GridView,   //网格
            All = 100         //全部
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each quote, so "it's"
        /// becomes "it''s". Null gives an empty string, so a missing cookie or field produces a
        /// literal of '' and the query runs instead of throwing.
        /// </summary>
        private static string SafeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region  登录


        public static void Init1()
        {
            SqlServer sqlserver = new SqlServer("connStr[N25175_School]");
            DataTable dt = null;

            // Handler is cast with as, so this must run during a request handled by a Page. Any
            // other handler gives null, and the FindControl calls below would then throw.
            Page page = HttpContext.Current.Handler as Page;

            HttpContext current = HttpContext.Current;

            // Page.FindControl searches only the page's own naming container. The login form must
            // therefore declare these IDs directly on the page, or the casts return null and the
            // Checked and SelectedValue reads fail.
            TextBox textBox1 = page.FindControl("user_name") as TextBox;
            TextBox textBox2 = page.FindControl("user_password") as TextBox;
            DropDownList DropDownList1 = page.FindControl("user_type") as DropDownList;
            UpdatePanel UpdatePanel2 = page.FindControl("UpdatePanel1") as UpdatePanel;
            CheckBox CheckBox1 = page.FindControl("CheckBox1") as CheckBox;
            // Day is read only inside the CheckBox1.Checked guards below, so it matters only for a
            // "remember me" login.
            int Day;
            if (CheckBox1.Checked)
            {
                // 1440 * 50 = 72000, which AddSeconds below turns into an expiry 72000 seconds, or
                // 20 hours, after the login.
                Day = 1440 * 50;
            }
            else
            {
                Day = 1;
            }
            // The dropdown value picks the account kind: "1" requires Tea_type=1 and "2" requires
            // Tea_type=0. Any other value does nothing, so no cookie is written and no script
            // runs.
            if (DropDownList1.SelectedValue == "1")//教师登陆
            {

                // Both inputs pass through SafeSql before being placed inside quotes. A match
                // needs the account number, the password and Tea_type=1 all to agree on a single
                // row.
                dt = sqlserver.DataTable("select * from N25_Teachar_Basic where  TeaItemNo='" + SafeSql(textBox1.Text) + "' and TeaPwd='" + SafeSql(textBox2.Text) + "' and Tea_type=1 ");

                // Only the first matching row is used. If several rows share the same number and
                // password, the first one the database returns decides TeaId and TeaName.
                if (dt.Rows.Count > 0)
                {
                    HttpCookie _id_cookie = new HttpCookie("UserId");
                    _id_cookie.Value = dt.Rows[0]["TeaId"].ToString();
                    // Expires is set only when the box is ticked. Without it ASP.NET sends a
                    // session cookie, which the browser drops when it closes.
                    if (CheckBox1.Checked) _id_cookie.Expires = DateTime.Now.AddSeconds(Convert.ToDouble(Day));
                    HttpCookie _type_cookie = new HttpCookie("Usertype");
                    _type_cookie.Value = "1";
                    if (CheckBox1.Checked) _type_cookie.Expires = DateTime.Now.AddSeconds(Convert.ToDouble(Day));
                    HttpCookie _name_cookie = new HttpCookie("UserName");
                    // The name is URL-encoded so that non-ASCII characters survive in the cookie
                    // header. Any code that reads UserName must decode it.
                    _name_cookie.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (CheckBox1.Checked) _name_cookie.Expires = DateTime.Now.AddSeconds(Convert.ToDouble(Day));
                    page.Response.Cookies.Add(_id_cookie);
                    page.Response.Cookies.Add(_type_cookie);
                    // Sign receives the id and type cookies after their values and expiry are
                    // final, so whatever it derives reflects exactly what is sent to the browser.
                    // It is added alongside them in the same response.
                    page.Response.Cookies.Add(GetUser.Sign(_id_cookie, _type_cookie));
                    page.Response.Cookies.Add(_name_cookie);
                    // The redirect is done by client script through the UpdatePanel, which suits a
                    // partial postback where a server-side Redirect would not carry out a normal
                    // navigation.
                    FastPaging.ExeScript(page, UpdatePanel2, "window.location.href='index.aspx';");
                }
                else
                {
                    // The same message is shown whether the account is unknown or the password is
                    // wrong.
                    FastPaging.ExeScript(page, UpdatePanel2, "jAlert('输入的用户名或密码有误!!');ffx();");
                }

            }
            else if (DropDownList1.SelectedValue == "2")//管理登陆
            {
                // Admin login requires Tea_type=0, but the cookie written below records Usertype
                // "2". The stored type and the cookie type therefore use different numbers for the
                // same account.
                dt = sqlserver.DataTable("select * from N25_Teachar_Basic where  TeaItemNO='" + SafeSql(textBox1.Text) + "' and Teapwd='" + SafeSql(textBox2.Text) + "' and Tea_type=0 ");
                if (dt.Rows.Count > 0)
                {

                    HttpCookie _id_cookie = new HttpCookie("UserId");
                    _id_cookie.Value = dt.Rows[0]["TeaId"].ToString();
                    if (CheckBox1.Checked) _id_cookie.Expires = DateTime.Now.AddSeconds(Convert.ToDouble(Day));

                    HttpCookie _type_cookie = new HttpCookie("Usertype");
                    // The later code keys on these cookie values: dlist_DEP, dlist_dep_tea and
                    // GetSql_N25_HuoJiang narrow results to the caller's own department or id when
                    // user_type is "2".
                    _type_cookie.Value = "2";
                    if (CheckBox1.Checked) _type_cookie.Expires = DateTime.Now.AddSeconds(Convert.ToDouble(Day));

                    HttpCookie _name_cookie = new HttpCookie("UserName");
                    _name_cookie.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (CheckBox1.Checked) _name_cookie.Expires = DateTime.Now.AddSeconds(Convert.ToDouble(Day));

                    page.Response.Cookies.Add(_id_cookie);
                    page.Response.Cookies.Add(_type_cookie);
                    page.Response.Cookies.Add(GetUser.Sign(_id_cookie, _type_cookie));
                    page.Response.Cookies.Add(_name_cookie);
                    FastPaging.ExeScript(page, UpdatePanel2, "window.location.href='index.aspx';");
                }
                else
                {
                    FastPaging.ExeScript(page, UpdatePanel2, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
        }
        #endregion


        #region 验证页面是否登录，管理权限

        #region 非系统设置
        /// <summary>
        /// Guard for ordinary pages, to call early in page processing. It redirects unsigned
        /// requests to the login page. For Tea_type 0 it denies pages without a grant and trims
        /// child controls to the granted ones. For Tea_type 1 it denies pages not listed in
        /// quanxian and makes every control visible.
        /// </summary>
        public static void start_index1()
        {
            SqlServer sqlserver = new SqlServer("connStr[N25175_School]");


            Page page = HttpContext.Current.Handler as Page;


            // GetUser.Signed decides from the request alone. Only after it passes are the UserId
            // cookie and the database consulted.
            if (!GetUser.Signed(page.Request))
            {

                // The folder part of the request path is isolated. For application path "/app" and
                // request "/app/admin/list.aspx", removing "/app/" and "list.aspx" leaves
                // "admin/", so the redirect goes to "~/index_login.aspx". A page at
                // "/app/list.aspx" leaves "", so the relative "index_login.aspx" is used.
                string path = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string topath = "";
                if (path != "")
                {
                    topath = "~/index_login.aspx";
                }
                else
                {
                    topath = "index_login.aspx";
                }

                // Response.Redirect(string) ends the response, so nothing after it in this request
                // runs.
                page.Response.Redirect(topath);
            }
            else
            {
                string _mpath = Path.GetFileName(page.Request.Path);
                // The frame pages and index.aspx skip the permission lookup, and any signed-in
                // user may open them.
                if ((_mpath != "leftframe.aspx") && (_mpath != "mainframe.aspx") && (_mpath != "index.aspx"))
                {
                    string _htid = "";
                    // Tea_type is read again from the database on every request rather than from
                    // the Usertype cookie. If no row matches UserId, _htid stays empty and neither
                    // branch below runs.
                    DataTable dt = sqlserver.DataTable("select Tea_type from N25_Teachar_Basic  where TeaId='" + SafeSql(page.Request.Cookies["UserId"].Value) + "' ");
                    if (dt.Rows.Count > 0)
                    {
                        _htid = dt.Rows[0][0].ToString();
                    }

                    // "0" is the per-grant path: the page itself must be granted, then its child
                    // buttons are hidden and re-shown according to the grants.
                    if (_htid == "0")
                    {

                        //部分
                        DataTable ce_new = sqlserver.DataTable("select * from   quanxian  inner join N25_User_Manage on user_partid=menuID   where menuID=(select menuID from quanxian    where charindex('" + SafeSql(_mpath) + "',page)!=0 )  and  user_teaid='" + SafeSql(page.Request.Cookies["UserId"].Value) + "' ");

                        // The grant test joins on user_partid for the page's own quanxian row.
                        // charindex is a substring test, and the subquery is compared with "=", so
                        // the file name must appear in exactly one page value; several matches
                        // make SQL Server reject the query.
                        if (ce_new.Rows.Count > 0)
                        {
#region 部分
                        

                        // Every child menu row of this page names a control ID in menubutton.
                        // Hiding each one first leaves only the grants below able to make a child
                        // control visible.
                        DataTable ce8 = sqlserver.DataTable("select menubutton from  quanxian   where menuParentID= (select menuID from quanxian where  charindex('" + SafeSql(_mpath) + "',page)!=0 )");
                        if (ce8.Rows.Count > 0)
                        {
                            for (int i = 0; i < ce8.Rows.Count; i++)
                            {
                                // Each call walks the whole page tree looking for that one ID, so
                                // the cost grows with both the number of child rows and the page
                                // size.
                                SetControlsVisible(page, ControlNameEnum.All, false, ce8.Rows[i]["menubutton"].ToString());
                            }

                        }
                        // Child grants come through user_page rather than user_partid. This step
                        // must follow the hiding loop above; in the reverse order every granted
                        // control would end up hidden again.
                        DataTable ce6 = sqlserver.DataTable("select * from  quanxian inner join  N25_User_Manage on user_page=menuID  where menuParentID= (select menuID from quanxian where  charindex('" + SafeSql(_mpath) + "',page)!=0 ) and user_teaid='" + SafeSql(page.Request.Cookies["UserId"].Value) + "'");
                        if (ce6.Rows.Count > 0)
                        {
                            for (int i = 0; i < ce6.Rows.Count; i++)
                            {
                                SetControlsVisible(page, ControlNameEnum.All, true, ce6.Rows[i]["menubutton"].ToString());
                            }
                        }
                            #endregion
                        }
                        else
                        {
                            // Response.End stops the request after the message, so the rest of the
                            // page never renders.
                            page.Response.Write("抱歉,你无权访问此页面！！");
                            page.Response.End();
                        }





                    }
                    else if (_htid == "1")
                    {
                        // A Tea_type "1" user only needs the page to appear in quanxian; no
                        // N25_User_Manage grant is checked.
                        DataTable dt3 = sqlserver.DataTable("select * from   quanxian     where menuID=(select menuID from quanxian    where charindex('" + SafeSql(_mpath) + "',page)!=0 )  ");
                        if (dt3.Rows.Count > 0)
                        {
                            // The overload without an ID shows every supported control on the
                            // page, which undoes any Visible=false set earlier in the same walk.
                            SetControlsVisible(page, ControlNameEnum.All, true);

                        }
                        else
                        {
                            page.Response.Write("抱歉,你无权访问此页面！！");
                            page.Response.End();
                        }
                    }





                }
            }
        }

        #endregion


        #region 子页面打开控制
        /// <summary>
        /// Guard for sub-pages. Unlike start_index1 it exempts no page names. The grant is checked
        /// by user_page, and the lookups use "in", so a file name that matches several quanxian
        /// rows does not make the query fail.
        /// </summary>
        public static void start_index_subpage1() //一般只能打开编辑的子页面
        {

            SqlServer sqlserver = new SqlServer("connStr[N25175_School]");

            Page page = HttpContext.Current.Handler as Page;


            if (!GetUser.Signed(page.Request))
            {

                string path = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string topath = "";
                if (path != "")
                {
                    topath = "~/index_login.aspx";
                }
                else
                {
                    topath = "index_login.aspx";
                }

                page.Response.Redirect(topath);
            }
            else
            {
                string _mpath = Path.GetFileName(page.Request.Path);
                string _htid = "";
                    DataTable dt = sqlserver.DataTable("select Tea_type from N25_Teachar_Basic  where TeaId='" + SafeSql(page.Request.Cookies["UserId"].Value) + "' ");
                    if (dt.Rows.Count > 0)
                    {
                        _htid = dt.Rows[0][0].ToString();
                    }
                    if (_htid == "0")
                    {
                        // Every quanxian row whose page contains this file name has its own
                        // menubutton control hidden. These are the matching rows themselves, not
                        // their children as in start_index1.
                        DataTable dtm = sqlserver.DataTable("select * from quanxian where charindex('" + SafeSql(_mpath) + "',page)!=0 ;");
                        if (dtm.Rows.Count > 0)
                        {
                            for (int i = 0; i < dtm.Rows.Count; i++)
                            {
                                SetControlsVisible(page, ControlNameEnum.All, false, dtm.Rows[i]["menubutton"].ToString());
                            }
                        }
                        // Granted rows come back through user_page. Each granted menubutton is
                        // shown again, which restores the controls the loop above hid.
                        DataTable dt1 = sqlserver.DataTable("select * from   quanxian  inner join N25_User_Manage on user_page=menuID   where menuID in(select menuID from quanxian    where   charindex('" + SafeSql(_mpath) + "',page)!=0 )  and  user_teaid='" + SafeSql(page.Request.Cookies["UserId"].Value) + "' ");


                        if (dt1.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt1.Rows.Count; i++)
                            {
                                SetControlsVisible(page, ControlNameEnum.All, true, dt1.Rows[i]["menubutton"].ToString());
                            }
                        }





                        else
                        {
                            // Denial happens only after the controls are already hidden.
                            // Response.End then cuts the page off, so that hiding never reaches
                            // the browser.
                            page.Response.Write("抱歉,你无权访问此页面！！");
                            page.Response.End();
                        }




                    }
                    else if (_htid == "1")
                    {
                        // For Tea_type "1" this only confirms the page is registered in quanxian;
                        // no controls are changed.
                        DataTable dt2 = sqlserver.DataTable("select * from   quanxian     where menuID in (select menuID from quanxian    where   charindex('" + SafeSql(_mpath) + "',page)!=0 )  ");
                        if (dt2.Rows.Count > 0)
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


        #region 详细页面显示控制
        /// <summary>
        /// Guard for read-only detail pages. It uses the same sign-in and Tea_type checks as
        /// start_index1, but touches no controls: the page either renders as built or is denied.
        /// </summary>
        public static void start_index_subpage_detail() //详细的子页面，只显示信息及界面元素
        {

            SqlServer sqlserver = new SqlServer("connStr[N25175_School]");

            Page page = HttpContext.Current.Handler as Page;


            if (!GetUser.Signed(page.Request))
            {

                string path = page.Request.Path.Replace(page.Request.ApplicationPath + "/", "").Replace(Path.GetFileName(page.Request.Path), "");
                string topath = "";
                if (path != "")
                {
                    topath = "~/index_login.aspx";
                }
                else
                {
                    topath = "index_login.aspx";
                }

                page.Response.Redirect(topath);
            }
            else
            {
                string _mpath = Path.GetFileName(page.Request.Path);
                string _htid = "";
                DataTable dt = sqlserver.DataTable("select Tea_type from N25_Teachar_Basic  where TeaId='" + SafeSql(page.Request.Cookies["UserId"].Value) + "' ");
                if (dt.Rows.Count > 0)
                {
                    _htid = dt.Rows[0][0].ToString();
                }
                if (_htid == "0")
                {

                    //部分
                    DataTable ce_new = sqlserver.DataTable("select * from   quanxian  inner join N25_User_Manage on user_page=menuID   where menuID=(select menuID from quanxian    where charindex('" + SafeSql(_mpath) + "',page)!=0 )  and  user_teaid='" + SafeSql(page.Request.Cookies["UserId"].Value) + "' ");

                    // Access needs a user_page grant for the single quanxian row whose page
                    // contains this file name. With "=", more than one match makes SQL Server
                    // reject the query.
                    if (ce_new.Rows.Count > 0)
                    {
                        #region 部分
                        #endregion
                    }
                    else
                    {
                        page.Response.Write("抱歉,你无权访问此页面！！");
                        page.Response.End();
                    }





                }
                else if (_htid == "1")
                {
                    // The Tea_type "1" path checks only that the page is listed, the same test
                    // start_index1 uses.
                    DataTable dt3 = sqlserver.DataTable("select * from   quanxian     where menuID=(select menuID from quanxian    where charindex('" + SafeSql(_mpath) + "',page)!=0)  ");
                    if (dt3.Rows.Count > 0)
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

        #endregion


        #region 退出系统

        /// <summary>
        /// Signs out by telling the browser to drop every cookie it sent, including the
        /// GetUser.Sign cookie, then alerting and sending the browser to the login page. It needs
        /// the current handler to be a Page.
        /// </summary>
        public static void log_out1()
        {


            Page page = HttpContext.Current.Handler as Page;

            HttpCookie cookies;

            // The count is taken once before the loop, so cookies added to the response inside the
            // loop do not change how many times it runs.
            int cookieCount = page.Request.Cookies.Count;

            String cookieName;

            for (int i = 0; i < cookieCount; i++)
            {

                cookieName = page.Request.Cookies[i].Name;

                // A new cookie with the same name and no value replaces the stored one. Its path
                // and domain are the defaults, so a cookie first set with another path may not be
                // the one that gets replaced.
                cookies = new HttpCookie(cookieName);

                // An expiry in the past makes the browser delete the cookie as soon as it receives
                // the response.
                cookies.Expires = System.DateTime.Now.AddDays(-1);

                page.Response.Cookies.Add(cookies);

            }

            // RegisterStartupScript puts the script at the end of the form, so it runs once the
            // page has loaded. location.replace keeps the signed-out page out of the back-button
            // history.
            page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script>alert('您已经成功退出系统!!');window.location.replace(\"index_login.aspx\");</script>");



        }





        #endregion


        #region 验证界面元素权限
        #region 部分

        /// <summary>
        /// Walks the control tree depth-first and sets Visible on server web controls whose ID
        /// equals control_name, limited to the family controlName picks. HTML server controls in
        /// the chosen family are enabled or disabled whatever their ID is.
        /// </summary>
        public static void SetControlsVisible(Control control, ControlNameEnum controlName, bool isEnabled, string control_name)
        {
            foreach (Control subControl in control.Controls)
            {
                // Only a Panel is tested here, yet the walk still descends into it below. When
                // hidden, its children stop rendering anyway, because Visible=false on a parent
                // hides the whole subtree.
                if (subControl is Panel && (controlName == ControlNameEnum.Panel || controlName == ControlNameEnum.All))
                {
                    if (((Panel)subControl).ID == control_name)
                    {
                        ((Panel)subControl).Visible = isEnabled;
                    }

                }
                // HtmlInputText and HtmlTextArea ignore control_name, so a call aimed at one ID
                // also disables or enables every plain HTML text input the walk reaches.
                if (controlName == ControlNameEnum.TextBox || controlName == ControlNameEnum.All)
                {
                    if (subControl is TextBox)
                    {
                        if (((TextBox)subControl).ID == control_name)
                        {
                            ((TextBox)subControl).Visible = isEnabled;
                        }
                    }

                    else if (subControl is HtmlInputText)
                    {
                        ((HtmlInputText)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is HtmlTextArea)
                    {
                        ((HtmlTextArea)subControl).Disabled = !isEnabled;
                    }
                }

                if (controlName == ControlNameEnum.Button || controlName == ControlNameEnum.All)
                {
                   


                    // ImageButton, LinkButton and HyperLink do not derive from Button, so each
                    // needs its own branch. HtmlInputButton also covers submit and reset inputs,
                    // and like the other HTML controls it is changed regardless of ID.
                    if (subControl is Button)
                    {
                        if (((Button)subControl).ID == control_name)
                        {
                            ((Button)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is HtmlInputButton)
                    {
                        ((HtmlInputButton)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is ImageButton)
                    {
                        if (((ImageButton)subControl).ID == control_name)
                        {
                            ((ImageButton)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is LinkButton)
                    {
                        if (((LinkButton)subControl).ID == control_name)
                        {
                            ((LinkButton)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is HyperLink)
                    {
                        if (((HyperLink)subControl).ID == control_name)
                        {
                            ((HyperLink)subControl).Visible = isEnabled;
                        }
                    }
                }



                if (controlName == ControlNameEnum.CheckBox || controlName == ControlNameEnum.All)
                {

                    // RadioButton derives from CheckBox, so radio buttons whose ID matches are
                    // also hidden or shown by this branch.
                    if (subControl is CheckBox)
                    {
                        if (((CheckBox)subControl).ID == control_name)
                        {
                            ((CheckBox)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is HtmlInputCheckBox)
                    {
                        ((HtmlInputCheckBox)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.ListControl || controlName == ControlNameEnum.All)
                {
                    

                    // DropDownList, RadioButtonList, CheckBoxList and ListBox are all ListControls
                    // and are compared by ID. HtmlSelect is changed whatever its ID.
                    if (subControl is DropDownList)
                    {
                        if (((DropDownList)subControl).ID == control_name)
                        {
                            ((DropDownList)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is RadioButtonList)
                    {
                        if (((RadioButtonList)subControl).ID == control_name)
                        {
                            ((RadioButtonList)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is CheckBoxList)
                    {
                        if (((CheckBoxList)subControl).ID == control_name)
                        {
                            ((CheckBoxList)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is ListBox)
                    {
                        if (((ListBox)subControl).ID == control_name)
                        {
                            ((ListBox)subControl).Visible = isEnabled;
                        }
                    }
                    else if (subControl is HtmlSelect)
                    {
                        ((HtmlSelect)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.GridView || controlName == ControlNameEnum.All)
                {

                    if (subControl is GridView)
                    {
                        if (((GridView)subControl).ID == control_name)
                        {
                        }
                    }
                }
                // The walk descends after the current control is handled, so nested naming
                // containers such as UpdatePanels and content placeholders are searched too. The
                // same ID can match in several containers, and each match is changed.
                if (subControl.Controls.Count > 0)
                {
                    SetControlsVisible(subControl, controlName, isEnabled, control_name);
                }
            }
        }
        #endregion

        #region 全部
        /// <summary>
        /// Same walk as the four-argument overload without the ID test: every supported control in
        /// the chosen family gets Visible, or Disabled for HTML controls, set to match isEnabled.
        /// </summary>
        public static void SetControlsVisible(Control control, ControlNameEnum controlName, bool isEnabled)
        {
            foreach (Control subControl in control.Controls)
            {
                // With All, every Panel on the page is shown or hidden, which also hides or
                // restores everything inside it.
                if (subControl is Panel && (controlName == ControlNameEnum.Panel || controlName == ControlNameEnum.All))
                {
                    ((Panel)subControl).Visible = isEnabled;

                }
                if (controlName == ControlNameEnum.TextBox || controlName == ControlNameEnum.All)
                {
                    if (subControl is TextBox)
                    {
                        ((TextBox)subControl).Visible = isEnabled;
                    }

                    else if (subControl is HtmlInputText)
                    {
                        ((HtmlInputText)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is HtmlTextArea)
                    {
                        ((HtmlTextArea)subControl).Disabled = !isEnabled;
                    }
                }

                if (controlName == ControlNameEnum.Button || controlName == ControlNameEnum.All)
                {
                    


                    if (subControl is Button)
                    {
                        ((Button)subControl).Visible = isEnabled;


                    }
                    else if (subControl is HtmlInputButton)
                    {

                        ((HtmlInputButton)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is ImageButton)
                    {
                        ((ImageButton)subControl).Visible = isEnabled;

                    }
                    else if (subControl is LinkButton)
                    {
                        ((LinkButton)subControl).Visible = isEnabled;
                    }
                    else if (subControl is HyperLink)
                    {
                        ((HyperLink)subControl).Visible = isEnabled;
                    }
                }



                if (controlName == ControlNameEnum.CheckBox || controlName == ControlNameEnum.All)
                {

                    if (subControl is CheckBox)
                    {

                        ((CheckBox)subControl).Visible = isEnabled;
                    }
                    else if (subControl is HtmlInputCheckBox)
                    {
                        ((HtmlInputCheckBox)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.ListControl || controlName == ControlNameEnum.All)
                {
                    

                    if (subControl is DropDownList)
                    {

                        ((DropDownList)subControl).Visible = isEnabled;
                    }
                    else if (subControl is RadioButtonList)
                    {

                        ((RadioButtonList)subControl).Visible = isEnabled;
                    }
                    else if (subControl is CheckBoxList)
                    {

                        ((CheckBoxList)subControl).Visible = isEnabled;
                    }
                    else if (subControl is ListBox)
                    {

                        ((ListBox)subControl).Visible = isEnabled;
                    }
                    else if (subControl is HtmlSelect)
                    {
                        ((HtmlSelect)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.GridView || controlName == ControlNameEnum.All)
                {
                    

                    if (subControl is GridView)
                    {
                    }
                }
                // Recursion reaches every control the tree holds, so one call with All covers the
                // whole page.
                if (subControl.Controls.Count > 0)
                {
                    SetControlsVisible(subControl, controlName, isEnabled);
                }
            }
        }
        #endregion
        #endregion
        #region 验证界面元素是否可用


        /// <summary>
        /// Same ID-matched walk as SetControlsVisible, but sets Enabled instead of Visible, so
        /// matched controls stay rendered and become inactive. HTML server controls are disabled
        /// regardless of ID, exactly as in the visibility walk.
        /// </summary>
        public static void SetControlsEnabled(Control control, ControlNameEnum controlName, bool isEnabled, string control_name)
        {
            foreach (Control subControl in control.Controls)
            {
                // Panel.Enabled is set only when the Panel's own ID matches. The recursion below
                // still visits its children with the same ID test.
                if (subControl is Panel && (controlName == ControlNameEnum.Panel || controlName == ControlNameEnum.All))
                {
                    if (((Panel)subControl).ID == control_name)
                    {
                        ((Panel)subControl).Enabled = isEnabled;
                    }

                }
                if (controlName == ControlNameEnum.TextBox || controlName == ControlNameEnum.All)
                {
                    if (subControl is TextBox)
                    {
                        if (((TextBox)subControl).ID == control_name)
                        {
                            ((TextBox)subControl).Enabled = isEnabled;
                        }
                    }

                    else if (subControl is HtmlInputText)
                    {
                        ((HtmlInputText)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is HtmlTextArea)
                    {
                        ((HtmlTextArea)subControl).Disabled = !isEnabled;
                    }
                }

                if (controlName == ControlNameEnum.Button || controlName == ControlNameEnum.All)
                {
                    


                    if (subControl is Button)
                    {
                        if (((Button)subControl).ID == control_name)
                        {
                            ((Button)subControl).Enabled = isEnabled;
                        }


                    }
                    else if (subControl is HtmlInputButton)
                    {

                        ((HtmlInputButton)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is ImageButton)
                    {
                        if (((ImageButton)subControl).ID == control_name)
                        {
                            ((ImageButton)subControl).Enabled = isEnabled;
                        }

                    }
                    else if (subControl is LinkButton)
                    {
                        if (((LinkButton)subControl).ID == control_name)
                        {
                            ((LinkButton)subControl).Enabled = isEnabled;
                        }
                    }
                    else if (subControl is HyperLink)
                    {
                        if (((HyperLink)subControl).ID == control_name)
                        {
                            ((HyperLink)subControl).Enabled = isEnabled;
                        }
                    }
                }



                if (controlName == ControlNameEnum.CheckBox || controlName == ControlNameEnum.All)
                {

                    if (subControl is CheckBox)
                    {
                        if (((CheckBox)subControl).ID == control_name)
                        {
                            ((CheckBox)subControl).Enabled = isEnabled;
                        }
                    }
                    else if (subControl is HtmlInputCheckBox)
                    {
                        ((HtmlInputCheckBox)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.ListControl || controlName == ControlNameEnum.All)
                {
                    

                    if (subControl is DropDownList)
                    {
                        if (((DropDownList)subControl).ID == control_name)
                        {
                            ((DropDownList)subControl).Enabled = isEnabled;
                        }
                    }
                    else if (subControl is RadioButtonList)
                    {
                        if (((RadioButtonList)subControl).ID == control_name)
                        {
                            ((RadioButtonList)subControl).Enabled = isEnabled;
                        }
                    }
                    else if (subControl is CheckBoxList)
                    {
                        if (((CheckBoxList)subControl).ID == control_name)
                        {
                            ((CheckBoxList)subControl).Enabled = isEnabled;
                        }
                    }
                    else if (subControl is ListBox)
                    {
                        if (((ListBox)subControl).ID == control_name)
                        {
                            ((ListBox)subControl).Enabled = isEnabled;
                        }
                    }
                    else if (subControl is HtmlSelect)
                    {
                        ((HtmlSelect)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.GridView || controlName == ControlNameEnum.All)
                {

                    if (subControl is GridView)
                    {
                        if (((GridView)subControl).ID == control_name)
                        {
                        }
                    }
                }
                if (subControl.Controls.Count > 0)
                {
                    SetControlsEnabled(subControl, controlName, isEnabled, control_name);
                }
            }
        }

        #region 全部
        /// <summary>
        /// Enables or disables every supported control in the chosen family without looking at IDs.
        /// HTML server controls get Disabled set to the opposite of isEnabled.
        /// </summary>
        public static void SetControlsEnabled(Control control, ControlNameEnum controlName, bool isEnabled)
        {
            foreach (Control subControl in control.Controls)
            {
                if (subControl is Panel && (controlName == ControlNameEnum.Panel || controlName == ControlNameEnum.All))
                {
                    ((Panel)subControl).Enabled = isEnabled;

                }
                if (controlName == ControlNameEnum.TextBox || controlName == ControlNameEnum.All)
                {
                    if (subControl is TextBox)
                    {

                        ((TextBox)subControl).Enabled = isEnabled;
                    }

                    else if (subControl is HtmlInputText)
                    {
                        ((HtmlInputText)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is HtmlTextArea)
                    {
                        ((HtmlTextArea)subControl).Disabled = !isEnabled;
                    }
                }

                if (controlName == ControlNameEnum.Button || controlName == ControlNameEnum.All)
                {
                    

                    if (subControl is Button)
                    {

                        ((Button)subControl).Enabled = isEnabled;
                    }


                    else if (subControl is HtmlInputButton)
                    {

                        ((HtmlInputButton)subControl).Disabled = !isEnabled;
                    }
                    else if (subControl is ImageButton)
                    {

                        ((ImageButton)subControl).Enabled = isEnabled;

                    }
                    else if (subControl is LinkButton)
                    {

                        ((LinkButton)subControl).Enabled = isEnabled;
                    }
                    else if (subControl is HyperLink)
                    {

                        ((HyperLink)subControl).Enabled = isEnabled;
                    }
                }



                if (controlName == ControlNameEnum.CheckBox || controlName == ControlNameEnum.All)
                {

                    if (subControl is CheckBox)
                    {
                        ((CheckBox)subControl).Enabled = isEnabled;
                    }
                    else if (subControl is HtmlInputCheckBox)
                    {
                        ((HtmlInputCheckBox)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.ListControl || controlName == ControlNameEnum.All)
                {
                    

                    if (subControl is DropDownList)
                    {

                        ((DropDownList)subControl).Enabled = isEnabled;
                    }
                    else if (subControl is RadioButtonList)
                    {

                        ((RadioButtonList)subControl).Enabled = isEnabled;
                    }
                    else if (subControl is CheckBoxList)
                    {

                        ((CheckBoxList)subControl).Enabled = isEnabled;
                    }
                    else if (subControl is ListBox)
                    {

                        ((ListBox)subControl).Enabled = isEnabled;
                    }
                    else if (subControl is HtmlSelect)
                    {

                        ((HtmlSelect)subControl).Disabled = !isEnabled;
                    }
                }
                if (controlName == ControlNameEnum.GridView || controlName == ControlNameEnum.All)
                {
                    

                    if (subControl is GridView)
                    {
                    }
                }
                if (subControl.Controls.Count > 0)
                {
                    SetControlsEnabled(subControl, controlName, isEnabled);
                }
            }
        }
        #endregion
        #endregion



        #region 下拉
        //一
        public void dlist_teacher(DropDownList d1)
        {
            SqlServer m_fa = new SqlServer("connStr[N25175_School]");
            d1.Items.Clear();
            // The placeholder carries the value "00", unlike the other fillers, which use "".
            // Callers that test for "nothing chosen" have to compare against this value.
            d1.Items.Add(new ListItem("请选择...", "00"));
            // Lists only Tea_type=0 accounts, the kind that signs in through the "2" option.
            DataTable dt = m_fa.DataTable("select  distinct TeaId,TeaName  from N25_Teachar_Basic where Tea_type=0");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // ItemArray is positional, so the column order in the select matters: column 1
                    // becomes the visible text and column 0 the item value.
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }

            }
        }

        //二
        public void dlist_DEP_all(DropDownList d1)
        {
            SqlServer m_fa = new SqlServer("connStr[N25175_School]");
            d1.Items.Clear();
            // The empty placeholder value lets GetSql_N25_Teachar_Basic and GetSql_N25_HuoJiang
            // skip the department filter when nothing is chosen.
            d1.Items.Add(new ListItem("请选择部门...", ""));
            DataTable dt = m_fa.DataTable("select  distinct DepId,DepName  from N25_Basic_Department ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }

            }
        }
        //三
        public void dlist_DEP(DropDownList d1,string user_id,string user_type)
        {
            // user_type "1" gets every department and "2" gets only its own. Any other value
            // leaves the list exactly as it was, not even cleared.
            if (user_type=="1")
            {
                SqlServer m_fa = new SqlServer("connStr[N25175_School]");
                d1.Items.Clear();
                d1.Items.Add(new ListItem("请选择部门...", ""));
                DataTable dt = m_fa.DataTable("select  distinct DepId,DepName  from N25_Basic_Department ");
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                    }

                }
            }
            else if (user_type == "2")
            {
                SqlServer m_fa = new SqlServer("connStr[N25175_School]");
                d1.Items.Clear();
                d1.Items.Add(new ListItem("请选择部门...", ""));
                // The subquery finds the user's Tea_Dep and is compared with "=", so it expects at
                // most one N25_Teachar_Basic row for that TeaId.
                DataTable dt = m_fa.DataTable("select  distinct DepId,DepName  from N25_Basic_Department where DepId=(select Tea_Dep from N25_Teachar_Basic where TeaId='" + SafeSql(user_id) + "')");
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                    }

                }
            }
        }

        //四
        public void dlist_dep_tea_all(DropDownList d1, string depid)
        {
            SqlServer m_fa = new SqlServer("connStr[N25175_School]");
            d1.Items.Clear();
            // No placeholder is added, so the first teacher is selected by default. An unknown or
            // empty depid leaves the list empty.
            DataTable dt = m_fa.DataTable("select  distinct TeaId,TeaName  from N25_Teachar_Basic where Tea_Dep='" + SafeSql(depid) + "'");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }

            }
        }
        //五
        public void dlist_dep_tea(DropDownList d1, string depid,string userid,string usertype)
        {
            // user_type "1" lists the whole department, while "2" lists only the user, and only
            // when the user belongs to depid; otherwise the list comes back empty. Other values
            // leave the list untouched.
            if (usertype=="1")
            {
                SqlServer m_fa = new SqlServer("connStr[N25175_School]");
                d1.Items.Clear();
                DataTable dt = m_fa.DataTable("select  distinct TeaId,TeaName  from N25_Teachar_Basic where Tea_Dep='" + SafeSql(depid) + "'");
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                    }

                }
            }
            else if (usertype == "2")
            {
                SqlServer m_fa = new SqlServer("connStr[N25175_School]");
                d1.Items.Clear();
                DataTable dt = m_fa.DataTable("select  distinct TeaId,TeaName  from N25_Teachar_Basic where Tea_Dep='" + SafeSql(depid) + "' and TeaId='" + SafeSql(userid) + "'   ");
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                    }

                }
            }
        }

        //六
        public void dlist_type(DropDownList d1)
        {
            SqlServer m_fa = new SqlServer("connStr[N25175_School]");
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择获奖类别...", ""));
            // Award categories come from N25_Type, with an empty-valued placeholder first, so an
            // unselected dropdown adds no type filter.
            DataTable dt = m_fa.DataTable("select  distinct Lid,LB_Name  from N25_Type ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }

            }
        }
        //七
        public void dlist_JiBie(DropDownList d1)
        {
            SqlServer m_fa = new SqlServer("connStr[N25175_School]");
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择获奖级别...", ""));
            // Same pattern as dlist_type, for the N25_JiBie award levels.
            DataTable dt = m_fa.DataTable("select  distinct Jid,JB_Name  from N25_JiBie ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }

            }
        }
        //八
        public void dlist_Dengji(DropDownList d1)
        {
            SqlServer m_fa = new SqlServer("connStr[N25175_School]");
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择获奖等级...", ""));
            // Same pattern as dlist_type, for the N25_DengJi award grades.
            DataTable dt = m_fa.DataTable("select  distinct Did,DJ_Name  from N25_DengJi ");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }

            }
        }

        #endregion

        #region 查询条件

        //教职工查询

        public static string GetSql_N25_Teachar_Basic(string depid, string name)
        {


            StringBuilder strWhere = new StringBuilder();
            DateTime dateTime;



            string sql = "";
            string _my = "";
            string _temp = "";
            int curr = 0;

            FastPaging fp = new FastPaging();


            //部门
            _my = fp.CleanSQL(depid);
            // Each non-empty filter is appended as " And  column='value'", starting with " And"
            // even for the first one, so the text can be repaired once at the end.
            if (_my != "")
            {
                sql = sql + " And  Tea_Dep='" + _my.ToString() + "'";
            }

            //姓名
            _my = fp.CleanSQL(name);
            if (_my != "")
            {
                sql = sql + " And  TeaName='" + _my.ToString() + "'";
            }

            
            if (sql != "")
            {
                // Substring(4) removes the leading " And". For depid "3" and an empty name, " And
                // Tea_Dep='3'" becomes " Where  Tea_Dep='3'".
                sql = " Where" + sql.Substring(4);
            }


            // With no filters the result is "", so callers can append it straight after the table
            // name.
            return sql.ToString();
        }

        //获奖

        public static string GetSql_N25_HuoJiang(string bumen, string teaid, string typeid, string jibieid, string dengjiid, string hj_name, string hj_from, string hj_check, string time1, string time2,string user_id,string user_type)
        {
            StringBuilder strWhere = new StringBuilder();
            DateTime dateTime;
            

           
            string sql = "";
            string _my = "";
            string _temp = "";
            int curr = 0;
            //开始查询时间
            DateTime ss;

            FastPaging fp = new FastPaging();


            //部门
            _my = fp.CleanSQL(bumen);
            if (_my != "")
            {
                // Every filter value goes through fp.CleanSQL first, and an empty result is
                // treated the same as an unused filter.
                sql = sql + " And  HJ_Dep='" + _my.ToString() + "'";
            }

            //老师
            _my = fp.CleanSQL(teaid);
            if (_my != "")
            {
                sql = sql + " And  HJ_Teaid='" + _my.ToString() + "'";
            }

            //类别
            _my = fp.CleanSQL(typeid);
            if (_my != "")
            {
                sql = sql + " And  HJ_Typeid='" + _my.ToString() + "'";
            }

            //级别
            _my = fp.CleanSQL(jibieid);
            if (_my != "")
            {
                sql = sql + " And  HJ_JBid ='" + _my.ToString() + "'";
            }

            //等级
            _my = fp.CleanSQL(dengjiid);
            if (_my != "")
            {
                sql = sql + " And  HJ_DJid='" + _my.ToString() + "'";
            }

            //获奖名称
            _my = fp.CleanSQL(hj_name);
            if (_my != "")
            {
                // The award name is matched as a substring with like '%…%', while every other
                // filter uses exact equality.
                sql = sql + " And  HJ_Name like'%" + _my.ToString() + "%'";
            }

            //主办方
            _my = fp.CleanSQL(hj_from);
            if (_my != "")
            {
                sql = sql + " And  HJ_from='" + _my.ToString() + "'";
            }

            //是否审核
            _my = fp.CleanSQL(hj_check);
            if (_my != "")
            {
                sql = sql + " And  HJ_Check='" + _my.ToString() + "'";
            }

           

            //发布日期
            _my = fp.CleanSQL(time1);
            // One date alone matches that single day; two dates give an inclusive range. A value
            // that DateTime.TryParse rejects is silently dropped.
            _temp = fp.CleanSQL(time2);
            if (_my != "" && _temp == "")
            {
                if (DateTime.TryParse(_my, out ss))
                {
                    // Style 120 renders HJ_Time as "yyyy-mm-dd". The comparison is text against
                    // the raw input, so only input written in that same form lines up with stored
                    // days.
                    sql = sql + " And CONVERT(char(10),HJ_Time,120)= '" + _my.ToString() + "' ";
                }

            }
            else if (_my == "" && _temp != "")
            {
                if (DateTime.TryParse(_temp, out ss))
                {
                    sql = sql + " And CONVERT(char(10),HJ_Time,120)= '" + _temp.ToString() + "' ";
                }
            }
            else if (_my != "" && _temp != "")
                {
                    if (DateTime.TryParse(_my, out ss) && DateTime.TryParse(_temp, out ss))
                    {
                        // Both bounds must parse, or no date filter is added at all. The out
                        // variable is shared, because only the success of each parse matters here.
                        sql = sql + " And CONVERT(char(10),HJ_Time,120)>= '" + _my.ToString() + "' and CONVERT(char(10),HJ_Time,120)<='" + _temp.ToString() + "'";
                    }
                }

            // Here user_type decides the final shape. Any value other than "1" or "2" drops every
            // filter built above and returns "".
            if(user_type=="1")
                {

                   if (sql != "")
                   {
                     sql = " Where" + sql.Substring(4);
                   }

                }
            else if(user_type=="2")
                {
                   if (sql != "")
                   {
                    // For a "2" user the own-teacher condition is always appended. Typeid "5" for
                    // user "7" gives " Where  HJ_Typeid='5' and HJ_Teaid='7' ".
                    sql=" Where" + sql.Substring(4)+" and HJ_Teaid='"+SafeSql(user_id)+"' ";
                   }
                   else
                   {
                    // With no other filters, a "2" user still gets a WHERE clause limited to their
                    // own awards.
                    sql=" Where HJ_Teaid='"+SafeSql(user_id)+"'";
                   }
                }

            // When user_type is "1" and no filter is set, the result is "", and the caller's query
            // runs over every award row.
            return sql.ToString();
        }

        #endregion

        #region 常用



        public static string get_terid()//获取当前学期
        {
            SqlServer m_fa = new SqlServer("connStr[N25175_School]");
            string terid = "0";
            // Only the first row with TerNow=1 is read. If several terms are flagged, the
            // database's row order decides which one is returned.
            DataTable dt = m_fa.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            if (dt.Rows.Count > 0)
            {

                terid = dt.Rows[0]["TerId"].ToString();

            }
            else
            {
                // "0" means no current term was found. Callers receive it as an ordinary id, so
                // they have to test for it themselves.
                terid = "0";
            }
            return terid;
        }
       #endregion

    }
}
