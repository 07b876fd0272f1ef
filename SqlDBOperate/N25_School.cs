using System;
using System.Web;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Data.SqlClient;
using System.Resources;
using System.Xml.Schema;
using System.Security.Cryptography;

namespace SqlDBOperate
{
    public partial class N25_School
    {
        private SqlServer db = new SqlServer("connStr[N25175_School]");

        //===============================用户退出（系统后台）==============================================================================
        public static void log_out()
        {
            Page thisPage = HttpContext.Current.Handler as Page;

            HttpCookie cookie;
            string cookieName;
            int limit = thisPage.Request.Cookies.Count;
            for (int i = 0; i < limit; i++)
            {
                cookieName = thisPage.Request.Cookies[i].Name;
                cookie = new HttpCookie(cookieName);
                cookie.Expires = DateTime.Now.AddDays(-1D);
                thisPage.Response.Cookies.Add(cookie);
            }
           
            thisPage.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script>alert('您已经成功退出系统!!');window.location.replace(\"user_login.aspx\");</script>");
        }
        //===============================用户退出（前台）==============================================================================
        public static void log_out_qiantai()
        {
            Page thisPage = HttpContext.Current.Handler as Page;

            HttpCookie cookie;
            string cookieName;
            int limit = thisPage.Request.Cookies.Count;
            for (int i = 0; i < limit; i++)
            {
                cookieName = thisPage.Request.Cookies[i].Name;
                cookie = new HttpCookie(cookieName);
                cookie.Expires = DateTime.Now.AddDays(-1D);
                thisPage.Response.Cookies.Add(cookie);
            }

            thisPage.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script>alert('您已经成功退出系统!!');window.location.replace(\"index.aspx\");</script>");
        }
        //======================================登录程序==================================================================================
        public static void Init()
        {
            SqlServer main = new SqlServer("connStr[N25175_School]");
            Page thisPage = HttpContext.Current.Handler as Page;
            HttpContext context = HttpContext.Current;
            TextBox txt_Account = thisPage.FindControl("user_name") as TextBox;
            TextBox txt_password = thisPage.FindControl("user_password") as TextBox;
            DropDownList dr_UserType = thisPage.FindControl("user_type") as DropDownList;
            UpdatePanel updatePanel = thisPage.FindControl("UpdatePanel1") as UpdatePanel;
            //设置cookies有效时间
            CheckBox checkbox1 = thisPage.FindControl("CheckBox1") as CheckBox;
            int cookieTime;
            if (checkbox1.Checked)
            {
                cookieTime = 72000;//20小时
            }
            else
            {
                cookieTime = 1;
            }
            //判断用户类型并跳转到相应界面
            //1代表学生
            if (dr_UserType.SelectedValue == "1")
            {
                DataTable dt = main.DataTable(" select * from N25_Student_Basic where  StuItemNo='" + txt_Account.Text.Replace("'", "''") + "' and StuPwd='" + txt_password.Text.Replace("'", "''") + "'  ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["StuId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "1";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["StuName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='stu_index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            //2代表班任老师
            else if (dr_UserType.SelectedValue == "2")
            {
                DataTable dt = main.DataTable(" select * from N25_Teachar_Basic where  TeaItemNo='" + txt_Account.Text.Replace("'", "''") + "' and TeaPwd='" + txt_password.Text.Replace("'", "''") + "'  ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["TeaId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "2";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='maintea_index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }

            }
            //3代表任课老师
            else if (dr_UserType.SelectedValue == "3")
            {
                DataTable dt = main.DataTable(" select * from N25_Teachar_Basic where  TeaItemNo='" + txt_Account.Text.Replace("'", "''") + "' and TeaPwd='" + txt_password.Text.Replace("'", "''") + "'    ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["TeaId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "3";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='tea_index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            //4代表家长
            else if (dr_UserType.SelectedValue == "4")
            {
                DataTable dt = main.DataTable(" select * from N25_Student_Parents where  ParItemNo='" + txt_Account.Text.Replace("'", "''") + "' and ParPwd='" + txt_password.Text.Replace("'", "''") + "' ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["ParId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "4";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["ParName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='part_index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            //5代表管理员
            else if (dr_UserType.SelectedValue == "5")
            {
                DataTable dt = main.DataTable(" select * from N25_Teachar_Basic where  TeaItemNo='" + txt_Account.Text.Replace("'", "''") + "' and TeaPwd='" + txt_password.Text.Replace("'", "''") + "' and Tea_admin=1  ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["TeaId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "5";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='admin_index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }

        }
        //------------------进入用户管理区的迷宫----------------------------------------------------------------------------------------
        public static void start(string typeid)
        {
            Page thisPage = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(thisPage.Request))
            {
                thisPage.Response.Redirect("../user_login.aspx");
            }
            else
            {
                if (thisPage.Request.Cookies["Usertype"].Value != typeid)
                {
                    thisPage.Response.Redirect("../user_login.aspx");
                }
            }
        }
        //------------------进入后台总页面（AJAX）时的迷宫-------------------------------------------------------------------------
        public static void start_index(string typeid)
        {
            Page thisPage = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(thisPage.Request))
            {
                thisPage.Response.Redirect("user_login.aspx");
            }
            else
            {
                if (thisPage.Request.Cookies["Usertype"].Value != typeid)
                {
                    thisPage.Response.Redirect("user_login.aspx");
                }
            }
        }
        
        //------------------判断是否登录用于前台页面的顶部登入状态的显示-----------------------------------------------------------
        public static void start_index_qiantai(string typeid)
        {
            SqlServer main = new SqlServer("connStr[N25175_School]");
            Page thisPage = HttpContext.Current.Handler as Page;
            Panel Panel1 = (Panel)thisPage.FindControl("Panel1");
            Panel Panel2 = (Panel)thisPage.FindControl("Panel2");
            Label typeName = (Label)thisPage.FindControl("Label3");
            Label Label5 = (Label)thisPage.FindControl("Label5");
            if (!Cyvinia.GetUser.Signed(thisPage.Request))
            {
                Panel2.Visible = true;
                Panel1.Visible = false;
            }
            else
            {
                Panel2.Visible = false;
                Panel1.Visible = true;
                if (thisPage.Request.Cookies["Usertype"].Value == "5")
                {
                    typeName.Text = "管理员";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "4")
                {
                    typeName.Text = "家长";
                    if (HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value) != "")
                    {
                        Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                    }
                    else
                    {
                        DataTable dt_user1 = main.DataTable("select *,GraName+ClaName as ck from  N25_Student_Basic inner join N25_Student_Change on ChaStuId=StuId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on GraId=ClaGraId  where StuId=(select top 1 ParStuId from N25_Student_Parents where ParId='" + thisPage.Request.Cookies["UserId"].Value.Replace("'", "''") + "' )");
                        if (dt_user1.Rows.Count > 0)
                        {
                            Label5.Text = dt_user1.Rows[0]["ck"].ToString() + " " + dt_user1.Rows[0]["StuName"].ToString() + "的家长";
                        }
                    }
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "3")
                {
                    typeName.Text = "任课教师";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "2")
                {
                    typeName.Text = "班主任";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "1")
                {
                    typeName.Text = "学生";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
            }
        }
        //------------------判断是否登录（前台）-----------------------------------------------------------
        public static void start_index_qiantai_1(string typeid)
        {

            Page thisPage = HttpContext.Current.Handler as Page;
            Panel Panel1 = (Panel)thisPage.FindControl("Panel1");
            Panel Panel2 = (Panel)thisPage.FindControl("Panel2");
            Label typeName = (Label)thisPage.FindControl("Label3");
            Label Label4 = (Label)thisPage.FindControl("Label4");
            Label Label5 = (Label)thisPage.FindControl("Label5");
            if (!Cyvinia.GetUser.Signed(thisPage.Request))
            {
                thisPage.ClientScript.RegisterStartupScript(typeof(string), "kk", "<script>alert('抱歉，请先登录！！');window.location.replace(\"index.aspx\");</script>");
            }
            else
            {
                Panel2.Visible = false;
                Panel1.Visible = true;
                if (thisPage.Request.Cookies["Usertype"].Value == "5")
                {
                    typeName.Text = "管理员";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "4")
                {
                    typeName.Text = "家长";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "3")
                {
                    typeName.Text = "任课教师";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "2")
                {
                    typeName.Text = "班主任";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "1")
                {
                    typeName.Text = "学生";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value != typeid)
                {
                    thisPage.ClientScript.RegisterStartupScript(typeof(string), "kk", "<script>alert('抱歉，请先登录！！');window.location.replace(\"index.aspx\");</script>");
                }
            }
        }

        //------------------判断是否登录（前台）-----------------------------------------------------------
        public static int start_index_qiantai_2()
        {
            SqlServer main = new SqlServer("connStr[N25175_School]");
            int result = 0;
            Page thisPage = HttpContext.Current.Handler as Page;
            Panel Panel1 = (Panel)thisPage.FindControl("Panel1");
            Label typeName = (Label)thisPage.FindControl("Label3");
            Label Label5 = (Label)thisPage.FindControl("Label5");
            if (!Cyvinia.GetUser.Signed(thisPage.Request))
            {
                thisPage.Response.Write("<script language=javascript>alert('抱歉，请先登录！！');window.location='index.aspx'</script>");
                result = 0;
            }
            else
            {
                if (thisPage.Request.Cookies["Usertype"].Value == "5")
                {
                    typeName.Text = "管理员";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "4")
                {
                    typeName.Text = "家长";
                    if (HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value) != "")
                    {
                        Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                    }
                    else
                    {
                        DataTable dt_user1 = main.DataTable("select *,GraName+ClaName as ck from  N25_Student_Basic inner join N25_Student_Change on ChaStuId=StuId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on GraId=ClaGraId  where StuId=(select top 1 ParStuId from N25_Student_Parents where ParId='" + thisPage.Request.Cookies["UserId"].Value.Replace("'", "''") + "' )");
                        if (dt_user1.Rows.Count > 0)
                        {
                            Label5.Text = dt_user1.Rows[0]["ck"].ToString() + " " + dt_user1.Rows[0]["StuName"].ToString() + "的家长";
                        }
                    }
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "3")
                {
                    typeName.Text = "任课教师";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "2")
                {
                    typeName.Text = "班主任";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "1")
                {
                    typeName.Text = "学生";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                result = 1;
            }
            return result;
        }
        //------------------判断是否登录（前台）-----------------------------------------------------------
        public static int start_index_qiantai_detail()
        {
            int result = 0;
            Page thisPage = HttpContext.Current.Handler as Page;
            if (!Cyvinia.GetUser.Signed(thisPage.Request))
            {
                thisPage.Response.Write("<script    language=javascript>alert('抱歉，请先登录！！');window.location='index.aspx'</script>");
                result = 0;
            }
            else
            {
                result = 1;
            }
            return result;
        }
        //------------------判断是否登录（前台）-----------------------------------------------------------
        public static int start_index_qiantai_3()
        {
            SqlServer main = new SqlServer("connStr[N25175_School]");
            int result = 0;
            Page thisPage = HttpContext.Current.Handler as Page;
            Panel Panel1 = (Panel)thisPage.FindControl("Panel1");
            Label typeName = (Label)thisPage.FindControl("Label3");
            Label Label5 = (Label)thisPage.FindControl("Label5");
            if (!Cyvinia.GetUser.Signed(thisPage.Request))
            {
                Panel1.Visible = false;
                result = 1;
            }
            else
            {
                if (thisPage.Request.Cookies["Usertype"].Value == "5")
                {
                    typeName.Text = "管理员";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "4")
                {
                    typeName.Text = "家长";
                    if (HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value) != "")
                    {
                        Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                    }
                    else
                    {
                        DataTable dt_user1 = main.DataTable("select *,GraName+ClaName as ck from  N25_Student_Basic inner join N25_Student_Change on ChaStuId=StuId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on GraId=ClaGraId  where StuId=(select top 1 ParStuId from N25_Student_Parents where ParId='" + thisPage.Request.Cookies["UserId"].Value.Replace("'", "''") + "' )");
                        if (dt_user1.Rows.Count > 0)
                        {
                            Label5.Text = dt_user1.Rows[0]["ck"].ToString() + " " + dt_user1.Rows[0]["StuName"].ToString() + "的家长";
                        }
                    }
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "3")
                {
                    typeName.Text = "任课教师";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "2")
                {
                    typeName.Text = "班主任";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                else if (thisPage.Request.Cookies["Usertype"].Value == "1")
                {
                    typeName.Text = "学生";
                    Label5.Text = HttpUtility.UrlDecode(thisPage.Request.Cookies["UserName"].Value);
                }
                result = 1;
            }
            return result;
        }
        //----------------------------------------登入总方法------------------------------------------------------
        public static void Init_qiantai()
        {
            SqlServer main = new SqlServer("connStr[N25175_School]");
            Page thisPage = HttpContext.Current.Handler as Page;
            HttpContext context = HttpContext.Current;
            TextBox txt_Account = thisPage.FindControl("user_name") as TextBox;
            TextBox txt_password = thisPage.FindControl("user_password") as TextBox;
            DropDownList dr_UserType = thisPage.FindControl("user_type") as DropDownList;
            UpdatePanel updatePanel = thisPage.FindControl("UpdatePanel1") as UpdatePanel;
            //设置cookies有效时间
            CheckBox checkbox1 = thisPage.FindControl("CheckBox1") as CheckBox;
            int cookieTime;
            if (checkbox1.Checked)
            {
                cookieTime = 72000;//20小时
            }
            else
            {
                cookieTime = 1;
            }
            //判断用户类型并跳转到相应界面
            //1代表学生
            if (dr_UserType.SelectedValue == "1")
            {
                DataTable dt = main.DataTable(" select * from N25_Student_Basic where  StuItemNo='" + txt_Account.Text.Replace("'", "''") + "' and StuPwd='" + txt_password.Text.Replace("'", "''") + "'  ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["StuId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "1";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["StuName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            //2代表班任老师
            else if (dr_UserType.SelectedValue == "2")
            {
                DataTable dt = main.DataTable(" select * from N25_Teachar_Basic where  TeaItemNo='" + txt_Account.Text.Replace("'", "''") + "' and TeaPwd='" + txt_password.Text.Replace("'", "''") + "'  ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["TeaId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "2";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }

            }
            //3代表任课老师
            else if (dr_UserType.SelectedValue == "3")
            {
                DataTable dt = main.DataTable(" select * from N25_Teachar_Basic where  TeaItemNo='" + txt_Account.Text.Replace("'", "''") + "' and TeaPwd='" + txt_password.Text.Replace("'", "''") + "'    ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["TeaId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "3";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            //4代表家长
            else if (dr_UserType.SelectedValue == "4")
            {
                DataTable dt = main.DataTable(" select * from N25_Student_Parents where  ParItemNo='" + txt_Account.Text.Replace("'", "''") + "' and ParPwd='" + txt_password.Text.Replace("'", "''") + "' ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["ParId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "4";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["ParName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
            //5代表管理员
            else if (dr_UserType.SelectedValue == "5")
            {
                DataTable dt = main.DataTable(" select * from N25_Teachar_Basic where  TeaItemNo='" + txt_Account.Text.Replace("'", "''") + "' and TeaPwd='" + txt_password.Text.Replace("'", "''") + "' and Tea_admin=1  ");
                if (dt.Rows.Count > 0)
                {
                    //记cookie信息状态
                    HttpCookie cookieUserId = new HttpCookie("UserId");
                    cookieUserId.Value = dt.Rows[0]["TeaId"].ToString();
                    if (checkbox1.Checked) cookieUserId.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieName = new HttpCookie("Usertype");
                    cookieName.Value = "5";
                    if (checkbox1.Checked) cookieName.Expires = DateTime.Now.AddSeconds(cookieTime);
                    HttpCookie cookieusertype = new HttpCookie("UserName");
                    cookieusertype.Value = HttpUtility.UrlEncode(dt.Rows[0]["TeaName"].ToString());
                    if (checkbox1.Checked) cookieusertype.Expires = DateTime.Now.AddSeconds(cookieTime);
                    //cookie的方法
                    thisPage.Response.Cookies.Add(cookieUserId);
                    thisPage.Response.Cookies.Add(cookieName);
                    thisPage.Response.Cookies.Add(Cyvinia.GetUser.Sign(cookieUserId, cookieName));
                    thisPage.Response.Cookies.Add(cookieusertype);
                    FastPaging.ExeScript(thisPage, updatePanel, "window.location.href='index.aspx';");//成功转向
                }
                else
                {
                    FastPaging.ExeScript(thisPage, updatePanel, "jAlert('输入的用户名或密码有误!!');ffx();");
                }
            }
        }
        /// <summary>
        /// 取出一段字符串中的图片url
        /// </summary>
        /// <param name="sHtmlText">输入的字符串</param>
        /// <returns>图片url列表</returns>
        public static string[] GetHtmlImageUrlList(string sHtmlText)
        {
            // 定义正则表达式用来匹配 img 标签 
            Regex regImg = new Regex(@"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", RegexOptions.IgnoreCase);
            // 搜索匹配的字符串 
            MatchCollection matches = regImg.Matches(sHtmlText);
            int i = 0;
            string[] sUrlList = new string[matches.Count];

            // 取得匹配项列表 
            foreach (Match match in matches)
                sUrlList[i++] = match.Groups["imgUrl"].Value;
            return sUrlList;
        }
    }
}
