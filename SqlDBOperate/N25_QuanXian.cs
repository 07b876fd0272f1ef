/*
 * Builds permission data from the menu table quanxian, a three-level tree linked by menuID and
 * menuParentID. For a logged-in id it reads Tea_type from N25_Basic_Teacher and returns either
 * JSON rows of menus or HTML navigation items. For administration it renders the whole tree as
 * nested checkbox HTML, each box checked from a user, department or role grant table. On postback
 * it walks the same tree, reads the posted checkbox fields and builds one SQL batch that replaces
 * those grants. The recursive walkers share instance fields: str and sqlstr collect output, and
 * Zoor_Id and child_Id carry the current top-level id downward, so every walk starts at parent 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using System.Web.UI;
using NetServ.Net.Json;
//------------此为学生登录后的权限查询--------------
namespace SqlDBOperate
{
    /// <summary>
    /// Holds state between calls: the tree builders write to the instance fields declared further
    /// down, so a result can depend on which methods ran earlier on the same instance.
    /// </summary>
    public class N25_QuanXian
    {
        //---------查询：学生登录后显示权限-------------
        public string load_qx(string teaid)
        {
            // Stays empty unless a teacher row exists and its Tea_type is "1" or "0", so an
            // unknown id or any other type value yields an empty string.
            StringBuilder sb = new StringBuilder();
            // Only the first row's Tea_type is read; the id passes through SqlText so that a quote
            // in it is doubled inside the literal.
            DataTable dts = db.DataTable("select Tea_type from  N25_Basic_Teacher where TeaId='" + SqlText(teaid) + "' ");
            if (dts.Rows.Count > 0)
            {
                DataTable ds;
                string sqlstr;
                if (dts.Rows[0]["Tea_type"].ToString() == "1")//代表学生
                {
                    // The student query does not use teaid: it pairs every top-level menu
                    // (menuParentID 0) with each of its direct children through a self left join.
                    // A top menu with no children still gives one row, with null child name and
                    // url. The column order xm, zxm, url, men_title is the order dtjson reads by
                    // position.
                    sqlstr = "select a.menuName as xm,quanxian.menuName as zxm,quanxian.menuUrl as url,a.men_title from quanxian a left join quanxian on quanxian.menuParentID=a.menuID  where a.menuParentID=0";
                    ds = db.DataTable(sqlstr);
                    if (ds.Rows.Count > 0)
                    {
                        // dtjson does not read the table name; it always writes the array under
                        // the key "student".
                        ds.TableName = "student";
                        sb.Append(dtjson(ds, teaid));
                    }
                }
                else if (dts.Rows[0]["Tea_type"].ToString() == "0")//代表老师
                {
                    // The teacher query returns only the sub-menus granted in N25_User_Manage
                    // (user_partid joined to menuID). Each row carries the name of its top-level
                    // menu as kk, taken from the correlated subquery on user_mainid. distinct
                    // collapses repeated grants. menuID is in the select list because SQL Server
                    // requires ORDER BY columns to appear there when DISTINCT is used. The first
                    // four columns line up with the student query.
                    sqlstr = "select distinct  (select distinct menuName from quanxian where menuID=a.user_mainid  ) as kk,menuName,menuUrl,men_title,menuID  from N25_User_Manage a inner join quanxian on menuID=user_partid  where user_teaid='" + SqlText(teaid) + "'order by menuID ";
                    ds = db.DataTable(sqlstr);

                    // No rows means no JSON at all, not an empty array.
                    if (ds.Rows.Count > 0)
                    {
                        ds.TableName = "student";
                       sb.Append(dtjson(ds, teaid));
                    }
                }
            }
            // Holds at most one JSON document, because only one branch can append.
            return sb.ToString();
        }
        //以数组第一二重表URL的权限和分组标记一起以JSON异步方式输出到页面上
        public string dtjson(DataTable dt, string t)
        {
            // Each row becomes an object whose keys tea0 to tea3 hold the first four columns as
            // strings, and the objects are wrapped as {"student": [ ... ]}.
            JsonWriter writer = new IndentedJsonWriter();
            JsonObject obj = new JsonObject();
            JsonArray classInfo = new JsonArray();
            JsonObject record;
            string fff ="";
            // Example: the row ("Exams", "Scores", "scores.aspx", "Teaching") becomes
            // {"tea0":"Exams","tea1":"Scores","tea2":"scores.aspx","tea3":"Teaching"}. A database
            // null turns into an empty string through ToString.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
               
                record = new JsonObject();
                // Fixed at four columns: a table with fewer makes the row indexer throw, and any
                // further columns, such as menuID from the teacher query, are dropped.
                for (int j = 0; j < 4; j++)
                {
                    record.Add("tea" + j + "", dt.Rows[i][j].ToString());                }
                classInfo.Add(record);
            }
            obj.Add("student", classInfo);
            // Writes indented JSON text into the writer; ToString then returns that text.
            obj.Write(writer);
            return writer.ToString();
        }
        //姓名点击后左边出现相应权限的导航栏
        public string load_man_nav(string teaid)
        {
            // Produces one <ul><li> block per distinct men_title. The result is empty when the id
            // has no teacher row, has an unrecognized Tea_type or has no titles.
            StringBuilder sb = new StringBuilder();
            DataTable dts = db.DataTable("select Tea_type from  N25_Basic_Teacher where TeaId='" + SqlText(teaid) + "' ");
            if (dts.Rows.Count > 0)
            {
                DataTable ds;
                if (dts.Rows[0]["Tea_type"].ToString() == "1")//代表学生
                {
                    // Students get every title of the top-level menus, whatever grant rows exist.
                    ds = db.DataTable("select distinct men_title from  quanxian  where menuParentID=0");
                    if (ds.Rows.Count > 0)
                    {
                        int k = 0;
                        // Rows are walked last to first while k counts up from 1, so the numbering
                        // runs against the query order. Rows A, B, C give C man_nav_1, B man_nav_2
                        // and A man_nav_3.
                        for (int j = ds.Rows.Count - 1; j >= 0; j--)
                        {

                            k++;
                            // The title is placed inside single quotes as the second argument of
                            // list_sub_nav and again as the item text; the handler receives the
                            // element id together with the title.
                            sb.Append("<ul><li id='man_nav_" + k + "'  onclick=list_sub_nav(id,'" + ds.Rows[j]["men_title"].ToString() + "') class='bg_image'>" + ds.Rows[j]["men_title"].ToString() + "</li></ul>");

                            
                        }

                    }

                }


                else if (dts.Rows[0]["Tea_type"].ToString() == "0")//代表老师
                {

                    // Teachers get only the titles of top-level menus referenced by their grants
                    // through user_mainid. The left join keeps grant rows whose main id has no
                    // menu; these come back with a null title and render as an empty item.
                    ds = db.DataTable("select distinct men_title from N25_User_Manage left join quanxian on menuID=user_mainid  where user_teaid='" + SqlText(teaid) + "'");
                    if (ds.Rows.Count > 0)
                    {
                        int k = 0;
                        // Same reverse numbering as the student branch, so ids restart at
                        // man_nav_1 for the last row.
                        for (int j = ds.Rows.Count - 1; j >= 0; j--)
                        {

                            k++;
                            sb.Append("<ul><li id='man_nav_" + k + "'  onclick=list_sub_nav(id,'" + ds.Rows[j]["men_title"].ToString() + "') class='bg_image'>" + ds.Rows[j]["men_title"].ToString() + "</li></ul>");


                        }

                    }

                }


            }



            // Empty when no branch appended anything.
            return sb.ToString();
        }


        //------------权限--------------
        private StringBuilder str = new StringBuilder();
        /// <summary>
        /// Collects SQL statements for all three save walkers. It is appended to and not cleared
        /// anywhere in this class, so the batch handed to ExecuteSql contains every statement
        /// appended earlier on the same instance.
        /// </summary>
        private StringBuilder sqlstr = new StringBuilder();
        /// <summary>
        /// The one database wrapper for every query and statement in the class.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[N25175_School]");
        /// <summary>
        /// Reassigned on every recursive call. Each foreach already holds the view it began
        /// enumerating, so overwriting this field does not disturb the loops further up the stack.
        /// </summary>
        private DataView dv;
        /// <summary>
        /// Each entry point fills it with the whole quanxian table and passes it down the
        /// recursion.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// At each second-level row it is set to that row's parent, which is the current top-level
        /// menuID. Third-level rows use it in their checkbox names and main-id columns.
        /// </summary>
        private string child_Id = "";
        /// <summary>
        /// Id of the top-level menu being walked. A row whose parent equals it counts as second
        /// level; any other non-top row counts as third level.
        /// </summary>
        private string Zoor_Id = "";
        private string z_xm_id = "";

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal: O'Brien
        /// becomes O''Brien. Null comes back as null, and string concatenation then renders it as
        /// nothing.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 权限树
        /// </summary>
        /// <param name="teaid">学生登录用户名</param>
        /// <returns>该学生权限</returns>
        public string get_quanxian(string teaid)
        {

            // The whole table is loaded once; children are then found with in-memory DataView
            // filters rather than a query per level.
            dt = db.DataTable("select * from quanxian ");
            // Clears the shared str builder, because CreateTree_1 only appends and would otherwise
            // repeat earlier markup from this instance.
            str.Remove(0, str.Length);
            // The id "00" gets a placeholder empty table instead of the tree.
            if (teaid != "00")
            {

                return CreateTree_1(0, dt, teaid);
            }
            else
            {

                return "<table><tr><td></td></tr></table>";
            }
        }

        /// <summary>
        /// Renders the children of parentID into str and returns all of str so far; only the
        /// outermost return is used. Top-level rows open a panel with a zoor_{id} box, second-level
        /// rows add a table row with a ck_{parent}_{id} box, and deeper rows add cells with
        /// child_{top}_{id} boxes. Each box starts checked when N25_User_Manage already holds a
        /// matching grant for teaid.
        /// </summary>
        public string CreateTree_1(int parentID, System.Data.DataTable dt, string teaid)
        {

            Page page = HttpContext.Current.Handler as Page;
            dv = new DataView(dt);
            // The filter picks the direct children of parentID; because parentID is an int, the
            // expression is always a numeric comparison.
            dv.RowFilter = "[menuParentID]=" + parentID;
            int xm_i = 0;
            foreach (DataRowView row in dv)
            {
                // The level comes from position, not from a stored depth: parent 0 means top
                // level, and comparison with Zoor_Id separates second from third level.
                if (parentID == 0)
                {
                    xm_i++;                    
                    string checked_str = "";
                    // A top-level box is checked when any grant of teaid names this menu as
                    // user_mainid, whichever sub-item that grant covers.
                    DataTable dd = db.DataTable("select * from N25_User_Manage where user_mainid='" + row["menuID"].ToString() + "' and user_teaid='" + SqlText(teaid) + "'");
                    if (dd.Rows.Count > 0)
                    {
                        // value='true' is written next to checked, and the save walk compares the
                        // posted values against the literal "true".
                        checked_str = "checked='true' value='true' ";
                    }
                    else
                    {
                        checked_str = " value='false'";
                    }
                    // Leaves the panel's inner div and table open; the recursion fills them with
                    // second-level rows, and the closing tags follow after it.
                    str.Append("<div  style='padding:0px' class='panel'><table border='0' cellpadding='1' cellspacing='1'style='background-color:#4499EE;'width='100%';><tr><td style='width:15px'><input   type='checkbox'  " + checked_str + " id='zoor_" + row["menuID"] + "' name='zoor_" + row["menuID"] + "'   onclick=selectCheckBoxes('" + row["menuID"] + "',this.checked,this)  style='cursor:pointer;'/></td><td style='height:35px'><a id='hide_" + row["menuID"] + "' onclick='ll_hide(" + row["menuID"] + ")' style='font-size:large; font-style:normal;  font-family:仿宋_GB2312; font-weight:bold;cursor:pointer; '>" + row["menuName"] + "</a><a  id='show_" + row["menuID"] + "' onclick='ll_show(" + row["menuID"] + ")' style='font-size:large; font-style:normal;  font-family:仿宋_GB2312; font-weight:bold;display:none;cursor:pointer; '>" + row["menuName"] + "</a></td></tr></table> <div style='padding-left:30px;padding-top:3px' id=" + row["menuID"].ToString() + "><table border='0' cellpadding='1' cellspacing='1'style='padding:10px;'    >");
                    // Must be set before recursing, so that this menu's children are recognised as
                    // second level.
                    Zoor_Id = row["menuID"].ToString();
                    // The return value is ignored; the child markup reaches the caller through
                    // str.
                    CreateTree_1(int.Parse(row["menuID"].ToString()), dt, teaid);
                    str.Append("</table></div></div>");
                }
                else
                {
                    string checked_str = "";
                    // Example: under top menu 3, row 7 (parent 3) matches here, while its child 12
                    // (parent 7) falls to the else branch.
                    if (Zoor_Id == row["menuParentID"].ToString())
                    {
                        // A second-level grant must match both the sub-item (user_partid) and its
                        // top menu (user_mainid).
                        DataTable dd = db.DataTable("select * from N25_User_Manage where user_partid='" + row["menuID"].ToString() + "' and user_mainid='" + row["menuParentID"].ToString() + "' and user_teaid='" + SqlText(teaid) + "'  ");
                        if (dd.Rows.Count > 0)
                        {
                            checked_str = "checked='true' value='true'";
                        }
                        else
                        {
                            checked_str = " value='false'";
                        }
                        // The name ck_{parent}_{id}, for example ck_3_7, is the form key
                        // CreateTree_save reads back; the id attribute holds only the menuID. The
                        // cell stays open so that third-level cells render inside it.
                        str.Append("<tr><td style='background-color:#8EC2F5;width:128px;height:30px' align='left'><input type='checkbox' " + checked_str + " style='cursor:pointer;' onclick=list_chick_1(this," + row["menuParentID"] + "," + row["menuID"] + ") id='ck_" + row["menuID"] + "' name='ck_" + row["menuParentID"] + "_" + row["menuID"] + "'/> " + row["menuName"] + "");
                        // A second-level row's parent is the top-level id, so child_Id equals
                        // Zoor_Id while this row's children are rendered.
                        child_Id = row["menuParentID"].ToString();
                        CreateTree_1(int.Parse(row["menuID"].ToString()), dt, teaid);
                        str.Append("</td></tr>");
                    }
                    else
                    {
                        // A third-level grant is matched on page, part and main ids; for the
                        // example this is user_page 12, user_partid 7 and user_mainid 3.
                        DataTable dd = db.DataTable("select * from N25_User_Manage where user_page='" + row["menuID"] + "'and user_partid='" + row["menuParentID"] + "' and user_mainid='" + child_Id + "' and user_teaid='" + SqlText(teaid) + "' ");
                        if (dd.Rows.Count > 0)
                        {
                            checked_str = "checked='true' value='true'";
                        }
                        else
                        {
                            checked_str = " value='false'";
                        }
                        // The name child_{child_Id}_{id}, for example child_3_12, is what the save
                        // walk reads. The id attribute repeats the parent id, so sibling
                        // third-level boxes share one id.
                        str.Append("<td align='left'style='height:30px' ><input style='cursor:pointer;' type='checkbox' " + checked_str + " id='child_" + row["menuParentID"] + "' onclick='child_check(this," + child_Id + "," + row["menuParentID"] + ")' name='child_" + child_Id + "_" + row["menuID"] + "'/>" + row["menuName"] + "");
                        // Any deeper rows are rendered with this same third-level markup, since
                        // their parent never equals Zoor_Id.
                        CreateTree_1(int.Parse(row["menuID"].ToString()), dt, teaid);
                        str.Append("</td>");
                    }

                }
            }
            // Inner calls return the same accumulated text, and their callers discard it.
            return str.ToString();
        }




        /// <summary>
        /// 保存权限操作
        /// </summary>
        public string CreateTree_save(int parentID, System.Data.DataTable dt, Page page, string teaid)
        {
            // Walks the tree in the same order as CreateTree_1, reads page.Request.Form and
            // appends INSERT statements for N25_User_Manage to sqlstr, then returns sqlstr. Only
            // second-level rows without children and third-level rows produce statements.
            dv = new DataView(dt);
            dv.RowFilter = "[menuParentID]=" + parentID;
            int xm_i = 0;
            foreach (DataRowView row in dv)
            {

                if (parentID == 0)
                {
                    xm_i++;
                    string checked_str = "";

                    string check_zoor = "";
                    // A checkbox missing from the posted form leaves the value empty, which never
                    // equals "true".
                    if (page.Request.Form["zoor_" + row["menuID"].ToString()] != null)
                    {
                        check_zoor = page.Request.Form["zoor_" + row["menuID"].ToString()].ToString();
                    }

                    string check_v = "";
                    if (check_zoor == "true")
                    {
                        check_v = "checked='true' value='true'";

                    }
                    else
                    {

                        check_v = " value='false'";
                    }
                    // A top-level row appends no statement itself; it only sets Zoor_Id and
                    // recurses.
                    Zoor_Id = row["menuID"].ToString();
                    CreateTree_save(int.Parse(row["menuID"].ToString()), dt, page, teaid);
                }
                else
                {
                    string checked_str = "";
                    if (Zoor_Id.ToString() == row["menuParentID"].ToString())
                    {
                        string check_child = "";
                        // One extra query per second-level row finds out whether it has children.
                        // count(*) always returns one row, so Rows[0] exists.
                        DataTable td1 = db.DataTable("select count(*) from quanxian where menuParentID='" + row["menuID"] + "' ");
                        int td1_count = int.Parse(td1.Rows[0][0].ToString());

                        if (td1_count > 0)//如果有子集
                        {
                            // A second-level item with children gets no row of its own; access
                            // under it is stored only through its checked third-level items.
                            if (page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()] != null)
                            {
                                check_child = page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()].ToString();
                            }
                            checked_str = "";
                            if (check_child == "true")
                            {
                                checked_str = "checked='true' value='true'";
                            }
                            else
                            {
                                checked_str = " value='false'";
                            }
                        }
                        else
                        {
                            // Leaf second-level item: ck_3_7 posted as "true" gives one row with
                            // part and page both set to its own id, (teaid, '3', '7', '7', '').
                            if (page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()] != null)
                            {
                                check_child = page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()].ToString();
                                if (check_child == "true")
                                {
                                    // The inserts are appended back to back and later sent as one
                                    // batch by save_qx.
                                    sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlText(teaid) + "','" + Zoor_Id.ToString() + "','" + row["menuID"] + "','" +
                                        row["menuID"] + "','')");
                                }
                            }

                        }
                        // Keeps child_Id at the top-level id for the third-level rows the
                        // recursion below reaches.
                        child_Id = row["menuParentID"].ToString();
                        z_xm_id = row["menuID"].ToString();
                        // Recursion happens whether or not the item was posted.
                        CreateTree_save(int.Parse(row["menuID"].ToString()), dt, page, teaid);
                    }
                    else
                    {

                        string check_child = "";
                        checked_str = "";

                        // The key child_{top}_{id} must match the name CreateTree_1 renders, for
                        // example child_3_12.
                        if (page.Request.Form["child_" + child_Id + "_" + row["menuID"].ToString()] != null)
                        {
                            check_child = page.Request.Form["child_" + child_Id + "_" + row["menuID"].ToString()].ToString();
                            if (check_child == "true")
                            {
                                checked_str = "checked='true' value='true'";

                                // The main id comes from Zoor_Id, the part id from the parent row,
                                // and the menu name goes into user_action: (teaid, '3', '7', '12',
                                // name). The name passes through SqlText.
                                sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlText(teaid) + "','" + Zoor_Id + "','" + row["menuParentID"].ToString() + "','" + row["menuID"]
                                        + "','" + SqlText(row["menuName"].ToString()) + "')");
                            }
                            else
                            {
                                checked_str = " value='false'";
                            }

                        }

                        // Deeper rows are still visited when this box was not posted.
                        CreateTree_save(int.Parse(row["menuID"].ToString()), dt, page, teaid);

                    }
                }
            }
            return sqlstr.ToString();
        }

        /// <summary>
        /// 保存权限
        /// </summary>
        /// <param name="teaid">用户名</param>
        /// <param name="page">当前页面地址</param>
        public void save_qx(string teaid, Page page)
        {

            // Removes all existing grants of teaid before rebuilding, so the outcome reflects only
            // the posted boxes. This delete runs on its own, before the insert batch is built.
            db.ExecuteSql("delete from N25_User_Manage where user_teaid='" + SqlText(teaid) + "'");
            // Reloads the whole menu table into the shared dt field for the walk.
            dt = db.DataTable("select * from quanxian ");

            // Must start at parent 0, so that Zoor_Id is set before any deeper row is seen.
            string s = CreateTree_save(0, dt, page, teaid);
            // A false return from ExecuteSql selects the script that alerts success and calls
            // get_quanxian() in the browser; a true return selects the failure alert. s is passed
            // even when nothing was appended.
            if (!db.ExecuteSql(s))
            {
                // Both branches register under the type string and the key "fds", and ClientScript
                // keeps one script per type and key pair.
                page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加成功!!!');get_quanxian()</script>");
            }
            else
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加失败!!!');</script>");
            }
        }


        /// <summary>
        /// Department variant of get_quanxian: it clears str and renders the tree with checks taken
        /// from N25_Dep_Manage, where teaid is matched against Dep_Id.
        /// </summary>
        public string get_quanxian_Dep(string teaid)
        {

            dt = db.DataTable("select * from quanxian ");
            str.Remove(0, str.Length);
            // The same "00" placeholder rule as get_quanxian.
            if (teaid != "00")
            {

                return CreateTree_Dep(0, dt, teaid);
            }
            else
            {

                return "<table><tr><td></td></tr></table>";
            }
        }

        /// <summary>
        /// Produces the same markup and form names as CreateTree_1, so the same client handlers and
        /// save keys apply. Only the lookups differ: they use N25_Dep_Manage with Dep_mainid,
        /// Dep_partid and Dep_page.
        /// </summary>
        public string CreateTree_Dep(int parentID, System.Data.DataTable dt, string teaid)
        {
            Page page = HttpContext.Current.Handler as Page;
            dv = new DataView(dt);
            dv.RowFilter = "[menuParentID]=" + parentID;
            int xm_i = 0;
            foreach (DataRowView row in dv)
            {
                if (parentID == 0)
                {
                    xm_i++;
                    string checked_str = "";
                    // The top-level box is checked when the department has any row naming this
                    // menu as Dep_mainid.
                    DataTable dd = db.DataTable("select * from N25_Dep_Manage where Dep_mainid='" + row["menuID"].ToString() + "' and Dep_Id='" + SqlText(teaid) + "'");
                    if (dd.Rows.Count > 0)
                    {
                        checked_str = "checked='true' value='true' ";
                    }
                    else
                    {
                        checked_str = " value='false'";
                    }
                    str.Append("<div  style='padding:0px' class='panel'><table border='0' cellpadding='1' cellspacing='1'style='background-color:#4499EE;'width='100%';><tr><td style='width:15px'><input   type='checkbox'  " + checked_str + " id='zoor_" + row["menuID"] + "' name='zoor_" + row["menuID"] + "'   onclick=selectCheckBoxes('" + row["menuID"] + "',this.checked,this)  style='cursor:pointer;'/></td><td style='height:35px'><a id='hide_" + row["menuID"] + "' onclick='ll_hide(" + row["menuID"] + ")' style='font-size:large; font-style:normal;  font-family:仿宋_GB2312; font-weight:bold;cursor:pointer; '>" + row["menuName"] + "</a><a  id='show_" + row["menuID"] + "' onclick='ll_show(" + row["menuID"] + ")' style='font-size:large; font-style:normal;  font-family:仿宋_GB2312; font-weight:bold;display:none;cursor:pointer; '>" + row["menuName"] + "</a></td></tr></table> <div style='padding-left:30px;padding-top:3px' id=" + row["menuID"].ToString() + "><table border='0' cellpadding='1' cellspacing='1'style='padding:10px;'    >");
                    Zoor_Id = row["menuID"].ToString();
                    CreateTree_Dep(int.Parse(row["menuID"].ToString()), dt, teaid);
                    str.Append("</table></div></div>");
                }
                else
                {
                    string checked_str = "";
                    if (Zoor_Id == row["menuParentID"].ToString())
                    {
                        // A second-level match needs both the item id and its top-level id.
                        DataTable dd = db.DataTable("select * from N25_Dep_Manage where Dep_partid='" + row["menuID"].ToString() + "' and Dep_mainid='" + row["menuParentID"].ToString() + "' and Dep_Id='" + SqlText(teaid) + "'  ");
                        if (dd.Rows.Count > 0)
                        {
                            checked_str = "checked='true' value='true'";
                        }
                        else
                        {
                            checked_str = " value='false'";
                        }
                        str.Append("<tr><td style='background-color:#8EC2F5;width:128px;height:30px' align='left'><input type='checkbox' " + checked_str + " style='cursor:pointer;' onclick=list_chick_1(this," + row["menuParentID"] + "," + row["menuID"] + ") id='ck_" + row["menuID"] + "' name='ck_" + row["menuParentID"] + "_" + row["menuID"] + "'/> " + row["menuName"] + "");
                        child_Id = row["menuParentID"].ToString();
                        CreateTree_Dep(int.Parse(row["menuID"].ToString()), dt, teaid);
                        str.Append("</td></tr>");
                    }
                    else
                    {
                        // A third-level match uses page, part and main ids, with child_Id as the
                        // main id.
                        DataTable dd = db.DataTable("select * from N25_Dep_Manage where Dep_page='" + row["menuID"] + "'and Dep_partid='" + row["menuParentID"] + "' and Dep_mainid='" + child_Id + "' and Dep_Id='" + SqlText(teaid) + "' ");
                        if (dd.Rows.Count > 0)
                        {
                            checked_str = "checked='true' value='true'";
                        }
                        else
                        {
                            checked_str = " value='false'";
                        }
                        str.Append("<td align='left'style='height:30px' ><input style='cursor:pointer;' type='checkbox' " + checked_str + " id='child_" + row["menuParentID"] + "' onclick='child_check(this," + child_Id + "," + row["menuParentID"] + ")' name='child_" + child_Id + "_" + row["menuID"] + "'/>" + row["menuName"] + "");
                        CreateTree_Dep(int.Parse(row["menuID"].ToString()), dt, teaid);
                        str.Append("</td>");
                    }
                }

            }
            // As in CreateTree_1, only the outermost return is used.
            return str.ToString();
        }

        /// <summary>
        /// Builds the department batch: it inserts N25_Dep_Manage rows for checked items as
        /// CreateTree_save does, and also syncs N25_User_Manage for every teacher whose Tea_Dep
        /// equals teaid. A teacher gets a copied grant only when they have none for the same page,
        /// and teachers lose grants for items the branches below treat as not selected.
        /// </summary>
        public string CreateTree_save_dep(int parentID, System.Data.DataTable dt, Page page, string teaid)
        {
            dv = new DataView(dt);
            dv.RowFilter = "[menuParentID]=" + parentID;
            int xm_i = 0;
            foreach (DataRowView row in dv)
            {

                if (parentID == 0)
                {
                    xm_i++;
                    string checked_str = "";

                    string check_zoor = "";
                    // A top-level row appends nothing; its posted value does not affect the batch.
                    if (page.Request.Form["zoor_" + row["menuID"].ToString()] != null)
                    {
                        check_zoor = page.Request.Form["zoor_" + row["menuID"].ToString()].ToString();
                    }

                    string check_v = "";
                    if (check_zoor == "true")
                    {
                        check_v = "checked='true' value='true'";

                    }
                    else
                    {

                        check_v = " value='false'";
                    }
                    Zoor_Id = row["menuID"].ToString();
                    CreateTree_save_dep(int.Parse(row["menuID"].ToString()), dt, page, teaid);
                }
                else
                {
                    string checked_str = "";
                    if (Zoor_Id.ToString() == row["menuParentID"].ToString())
                    {
                        string check_child = "";
                        // Same child count as in CreateTree_save; it decides whether this
                        // second-level item is a leaf.
                        DataTable td1 = db.DataTable("select count(*) from quanxian where menuParentID='" + row["menuID"] + "' ");
                        int td1_count = int.Parse(td1.Rows[0][0].ToString());

                        if (td1_count > 0)//如果有子集
                        {
                            if (page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()] != null)
                            {
                                check_child = page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()].ToString();
                            }
                            checked_str = "";
                            if (check_child == "true")
                            {
                                checked_str = "checked='true' value='true'";
                            }
                            else
                            {
                                checked_str = " value='false'";
                            }
                        }
                        else
                        {
                            if (page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()] != null)
                            {
                                check_child = page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()].ToString();
                                if (check_child == "true")
                                {
                                    // Department row for a leaf second-level item, with the same
                                    // layout as the user insert: (dept, top, id, id, '').
                                    sqlstr.Append("insert into N25_Dep_Manage (Dep_Id,Dep_mainid,Dep_partid,Dep_page,Dep_action)values('" + SqlText(teaid) + "','" + Zoor_Id.ToString() + "','" + row["menuID"] + "','" +
                                        row["menuID"] + "','')");


                                    // Queried once per checked item; each teacher of the
                                    // department is then handled separately.
                                    DataTable dt_tea_list = db.DataTable("select TeaId from N25_Basic_Teacher where Tea_Dep='" + SqlText(teaid) + "'");
                                    if (dt_tea_list.Rows.Count > 0)
                                    {
                                        for (int j = 0; j < dt_tea_list.Rows.Count; j++)
                                        {
                                            // The count looks only at user_teaid and user_page, so
                                            // a teacher with any grant for this page, whatever its
                                            // main or part id, gets no copy. The count reads the
                                            // database as it is before the batch runs.
                                            DataTable dts = db.DataTable("select count(*) from N25_User_Manage where  user_teaid='" + SqlText(dt_tea_list.Rows[j]["TeaId"].ToString()) + "' and  user_page='" + row["menuID"] + "' ");
                                            int _count = 0;
                                            _count = int.Parse(dts.Rows[0][0].ToString());
                                            if (_count == 0)
                                            {
                                                // The copied row uses the same ids as the department
                                                // row, for this teacher.
                                                sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlText(dt_tea_list.Rows[j]["TeaId"].ToString()) + "','" + Zoor_Id.ToString() + "','" + row["menuID"] + "','" + row["menuID"] + "','') ");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Posted with any value other than "true": the matching leaf
                                    // grant is deleted from every teacher in the department.
                                    DataTable dt_tea_list = db.DataTable("select TeaId from N25_Basic_Teacher where Tea_Dep='" + SqlText(teaid) + "'");
                                    if (dt_tea_list.Rows.Count > 0)
                                    {
                                        for (int j = 0; j < dt_tea_list.Rows.Count; j++)
                                        {
                                            // These deletes end in a semicolon, while the inserts
                                            // do not; all of them go into the same batch.
                                            sqlstr.Append("delete from  N25_User_Manage  where user_teaid='" + SqlText(dt_tea_list.Rows[j]["TeaId"].ToString()) + "' and user_mainid ='" + Zoor_Id.ToString() + "' and user_partid= '" + row["menuID"] + "' and user_page='" + row["menuID"] + "'; ");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Not posted at all: the same removal as in the unchecked case.
                                DataTable dt_tea_list = db.DataTable("select TeaId from N25_Basic_Teacher where Tea_Dep='" + SqlText(teaid) + "'");
                                if (dt_tea_list.Rows.Count > 0)
                                {
                                    for (int j = 0; j < dt_tea_list.Rows.Count; j++)
                                    {
                                        sqlstr.Append("delete from  N25_User_Manage  where user_teaid='" + SqlText(dt_tea_list.Rows[j]["TeaId"].ToString()) + "' and user_mainid ='" + Zoor_Id.ToString() + "' and user_partid= '" + row["menuID"] + "' and user_page='" + row["menuID"] + "'; ");
                                    }
                                }
                            }

                        }
                        // child_Id keeps the top-level id for the third-level rows below.
                        child_Id = row["menuParentID"].ToString();
                        z_xm_id = row["menuID"].ToString();
                        CreateTree_save_dep(int.Parse(row["menuID"].ToString()), dt, page, teaid);
                    }
                    else
                    {

                        string check_child = "";
                        checked_str = "";

                        // Third level: "true" inserts for the department and copies the grant to
                        // teachers who lack the page; no posted field deletes it from every
                        // teacher; a posted field with another value changes nothing.
                        if (page.Request.Form["child_" + child_Id + "_" + row["menuID"].ToString()] != null)
                        {
                            check_child = page.Request.Form["child_" + child_Id + "_" + row["menuID"].ToString()].ToString();
                            if (check_child == "true")
                            {
                                checked_str = "checked='true' value='true'";

                                // Department row (dept, top, parent, id, name), with the name
                                // passed through SqlText.
                                sqlstr.Append("insert into N25_Dep_Manage (Dep_Id,Dep_mainid,Dep_partid,Dep_page,Dep_action)values('" + SqlText(teaid) + "','" + Zoor_Id + "','" + row["menuParentID"].ToString() + "','" + row["menuID"]
                                        + "','" + SqlText(row["menuName"].ToString()) + "')");


                                DataTable dt_tea_list = db.DataTable("select TeaId from N25_Basic_Teacher where Tea_Dep='" + SqlText(teaid) + "'");
                                if (dt_tea_list.Rows.Count > 0)
                                {
                                    for (int j = 0; j < dt_tea_list.Rows.Count; j++)
                                    {
                                        DataTable dts = db.DataTable("select count(*) from N25_User_Manage where  user_teaid='" + SqlText(dt_tea_list.Rows[j]["TeaId"].ToString()) + "' and  user_page='" + row["menuID"] + "' ");
                                        int _count = 0;
                                        _count = int.Parse(dts.Rows[0][0].ToString());
                                        if (_count == 0)
                                        {
                                            // The copy uses main id Zoor_Id, part id from the
                                            // parent row and the menu name as user_action.
                                            sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlText(dt_tea_list.Rows[j]["TeaId"].ToString()) + "','" + Zoor_Id.ToString() + "','" + row["menuParentID"] + "','" + row["menuID"] + "','" + SqlText(row["menuName"].ToString()) + "') ");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                checked_str = " value='false'";
                            }

                        }
                        else
                        {
                            // Deletes the third-level grant from each department teacher, matched
                            // on top, parent and page ids.
                            DataTable dt_tea_list = db.DataTable("select TeaId from N25_Basic_Teacher where Tea_Dep='" + SqlText(teaid) + "'");
                            if (dt_tea_list.Rows.Count > 0)
                            {
                                for (int j = 0; j < dt_tea_list.Rows.Count; j++)
                                {
                                    sqlstr.Append("delete from  N25_User_Manage  where user_teaid='" + SqlText(dt_tea_list.Rows[j]["TeaId"].ToString()) + "' and user_mainid ='" + Zoor_Id.ToString() + "' and user_partid= '" + row["menuParentID"] + "' and user_page='" + row["menuID"] + "'; ");
                                }
                            }
                        }

                        // Deeper rows are visited whatever was posted here.
                        CreateTree_save_dep(int.Parse(row["menuID"].ToString()), dt, page, teaid);

                    }
                }
            }
            return sqlstr.ToString();
        }

        /// <summary>
        /// 保存权限
        /// </summary>
        /// <param name="teaid">用户名</param>
        /// <param name="page">当前页面地址</param>
        public void save_qx_dep(string teaid, Page page)
        {
            // Clears only the department's own rows; teachers' N25_User_Manage rows are added or
            // deleted item by item inside the batch.
            db.ExecuteSql("delete from N25_Dep_Manage where Dep_Id='" + SqlText(teaid) + "';");
            dt = db.DataTable("select * from quanxian ");

            // Starting at parent 0 sets Zoor_Id before the second-level rows are seen.
            string s = CreateTree_save_dep(0, dt, page, teaid);
            // Same branch mapping as save_qx: a false return registers the success alert and calls
            // get_quanxian_Dep() in the browser.
            if (!db.ExecuteSql(s))
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加成功!!!');get_quanxian_Dep()</script>");
            }
            else
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加失败!!!');</script>");
            }
        }


        /// <summary>
        /// Role variant: it clears str and renders checks from N25_Role_Manage rows whose RoleID
        /// equals teaid.
        /// </summary>
        public string get_quanxian_role(string teaid)
        {

            dt = db.DataTable("select * from quanxian ");
            str.Remove(0, str.Length);
            // The same "00" placeholder rule as the other entry points.
            if (teaid != "00")
            {

                return CreateTree_role(0, dt, teaid);
            }
            else
            {

                return "<table><tr><td></td></tr></table>";
            }
        }

        /// <summary>
        /// Same markup and form names as CreateTree_1. N25_Role_Manage names its columns
        /// differently: zoorid is the top-level id, partid the second-level id and menuID the item
        /// itself.
        /// </summary>
        public string CreateTree_role(int parentID, System.Data.DataTable dt, string teaid)
        {
            Page page = HttpContext.Current.Handler as Page;
            dv = new DataView(dt);
            dv.RowFilter = "[menuParentID]=" + parentID;
            int xm_i = 0;
            foreach (DataRowView row in dv)
            {
                if (parentID == 0)
                {
                    xm_i++;
                    string checked_str = "";
                    // The top-level box is checked when any role row names this menu as zoorid.
                    DataTable dd = db.DataTable("select * from N25_Role_Manage where zoorid='" + row["menuID"].ToString() + "' and RoleID='" + SqlText(teaid) + "'");
                    if (dd.Rows.Count > 0)
                    {
                        checked_str = "checked='true' value='true' ";
                    }
                    else
                    {
                        checked_str = " value='false'";
                    }
                    str.Append("<div  style='padding:0px' class='panel'><table border='0' cellpadding='1' cellspacing='1'style='background-color:#4499EE;'width='100%';><tr><td style='width:15px'><input   type='checkbox'  " + checked_str + " id='zoor_" + row["menuID"] + "' name='zoor_" + row["menuID"] + "'   onclick=selectCheckBoxes('" + row["menuID"] + "',this.checked,this)  style='cursor:pointer;'/></td><td style='height:35px'><a id='hide_" + row["menuID"] + "' onclick='ll_hide(" + row["menuID"] + ")' style='font-size:large; font-style:normal;  font-family:仿宋_GB2312; font-weight:bold;cursor:pointer; '>" + row["menuName"] + "</a><a  id='show_" + row["menuID"] + "' onclick='ll_show(" + row["menuID"] + ")' style='font-size:large; font-style:normal;  font-family:仿宋_GB2312; font-weight:bold;display:none;cursor:pointer; '>" + row["menuName"] + "</a></td></tr></table> <div style='padding-left:30px;padding-top:3px' id=" + row["menuID"].ToString() + "><table border='0' cellpadding='1' cellspacing='1'style='padding:10px;'    >");
                    Zoor_Id = row["menuID"].ToString();
                    CreateTree_role(int.Parse(row["menuID"].ToString()), dt, teaid);
                    str.Append("</table></div></div>");
                }
                else
                {
                    string checked_str = "";
                    if (Zoor_Id == row["menuParentID"].ToString())
                    {
                        // Second level: partid is the item and zoorid its top-level parent.
                        DataTable dd = db.DataTable("select * from N25_Role_Manage where partid='" + row["menuID"].ToString() + "' and zoorid='" + row["menuParentID"].ToString() + "' and RoleID='" + SqlText(teaid) + "'  ");
                        if (dd.Rows.Count > 0)
                        {
                            checked_str = "checked='true' value='true'";
                        }
                        else
                        {
                            checked_str = " value='false'";
                        }
                        str.Append("<tr><td style='background-color:#8EC2F5;width:128px;height:30px' align='left'><input type='checkbox' " + checked_str + " style='cursor:pointer;' onclick=list_chick_1(this," + row["menuParentID"] + "," + row["menuID"] + ") id='ck_" + row["menuID"] + "' name='ck_" + row["menuParentID"] + "_" + row["menuID"] + "'/> " + row["menuName"] + "");
                        child_Id = row["menuParentID"].ToString();
                        CreateTree_role(int.Parse(row["menuID"].ToString()), dt, teaid);
                        str.Append("</td></tr>");
                    }
                    else
                    {
                        // Third-level match under the running example: menuID 12, partid 7, zoorid
                        // 3.
                        DataTable dd = db.DataTable("select * from N25_Role_Manage where menuID='" + row["menuID"] + "'and partid='" + row["menuParentID"] + "' and zoorid='" + child_Id + "' and RoleID='" + SqlText(teaid) + "' ");
                        if (dd.Rows.Count > 0)
                        {
                            checked_str = "checked='true' value='true'";
                        }
                        else
                        {
                            checked_str = " value='false'";
                        }
                        str.Append("<td align='left'style='height:30px' ><input style='cursor:pointer;' type='checkbox' " + checked_str + " id='child_" + row["menuParentID"] + "' onclick='child_check(this," + child_Id + "," + row["menuParentID"] + ")' name='child_" + child_Id + "_" + row["menuID"] + "'/>" + row["menuName"] + "");
                        CreateTree_role(int.Parse(row["menuID"].ToString()), dt, teaid);
                        str.Append("</td>");
                    }
                }

            }
            // Only the outermost return reaches the caller.
            return str.ToString();
        }

        /// <summary>
        /// Role save walk: the same traversal and form keys as CreateTree_save, writing only
        /// N25_Role_Manage rows and no teacher rows.
        /// </summary>
        public string CreateTree_save_role(int parentID, System.Data.DataTable dt, Page page, string teaid)
        {
            dv = new DataView(dt);
            dv.RowFilter = "[menuParentID]=" + parentID;
            int xm_i = 0;
            foreach (DataRowView row in dv)
            {

                if (parentID == 0)
                {
                    xm_i++;
                    string checked_str = "";

                    string check_zoor = "";
                    if (page.Request.Form["zoor_" + row["menuID"].ToString()] != null)
                    {
                        check_zoor = page.Request.Form["zoor_" + row["menuID"].ToString()].ToString();
                    }

                    string check_v = "";
                    if (check_zoor == "true")
                    {
                        check_v = "checked='true' value='true'";

                    }
                    else
                    {

                        check_v = " value='false'";
                    }
                    Zoor_Id = row["menuID"].ToString();
                    CreateTree_save_role(int.Parse(row["menuID"].ToString()), dt, page, teaid);
                }
                else
                {
                    string checked_str = "";
                    if (Zoor_Id.ToString() == row["menuParentID"].ToString())
                    {
                        string check_child = "";
                        // Child count decides whether the second-level item is a leaf; items with
                        // children get no row of their own.
                        DataTable td1 = db.DataTable("select count(*) from quanxian where menuParentID='" + row["menuID"] + "' ");
                        int td1_count = int.Parse(td1.Rows[0][0].ToString());

                        if (td1_count > 0)//如果有子集
                        {
                            if (page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()] != null)
                            {
                                check_child = page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()].ToString();
                            }
                            checked_str = "";
                            if (check_child == "true")
                            {
                                checked_str = "checked='true' value='true'";
                            }
                            else
                            {
                                checked_str = " value='false'";
                            }
                        }
                        else
                        {
                            if (page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()] != null)
                            {
                                check_child = page.Request.Form["ck_" + row["menuParentID"].ToString() + "_" + row["menuID"].ToString()].ToString();
                                if (check_child == "true")
                                {
                                    // The column order here is RoleID, menuID, partid, zoorid:
                                    // leaf item 7 under top 3 becomes (role, '7', '7', '3', '').
                                    sqlstr.Append("insert into N25_Role_Manage (RoleID,menuID,partid,zoorid,rol_action)values('" + SqlText(teaid) + "','" + row["menuID"] + "','" + row["menuID"] + "','" +
                                        Zoor_Id + "','' )");
                                }
                            }

                        }
                        child_Id = row["menuParentID"].ToString();
                        z_xm_id = row["menuID"].ToString();
                        CreateTree_save_role(int.Parse(row["menuID"].ToString()), dt, page, teaid);
                    }
                    else
                    {

                        string check_child = "";
                        checked_str = "";

                        // A third-level key missing from the form appends nothing, as in the user
                        // walk.
                        if (page.Request.Form["child_" + child_Id + "_" + row["menuID"].ToString()] != null)
                        {
                            check_child = page.Request.Form["child_" + child_Id + "_" + row["menuID"].ToString()].ToString();
                            if (check_child == "true")
                            {
                                checked_str = "checked='true' value='true'";

                                // Third-level row for child_3_12 posted "true": (role, '12', '7',
                                // '3', name), with the name passed through SqlText.
                                sqlstr.Append("insert into N25_Role_Manage (RoleID,menuID,partid,zoorid,rol_action)values('" + SqlText(teaid) + "','" + row["menuID"] + "','" + row["menuParentID"].ToString() + "','" + Zoor_Id
                                        + "','" + SqlText(row["menuName"].ToString()) + "')");
                            }
                            else
                            {
                                checked_str = " value='false'";
                            }

                        }

                        // Recursion continues below whatever was posted.
                        CreateTree_save_role(int.Parse(row["menuID"].ToString()), dt, page, teaid);

                    }
                }
            }
            return sqlstr.ToString();
        }

        /// <summary>
        /// 保存权限
        /// </summary>
        /// <param name="teaid">用户名</param>
        /// <param name="page">当前页面地址</param>
        public void save_qx_role(string teaid, Page page)
        {
            // Deletes all rows of this role first, so the rebuilt batch holds only the posted
            // selections.
            db.ExecuteSql("delete from N25_Role_Manage where RoleID='" + SqlText(teaid) + "';");
            dt = db.DataTable("select * from quanxian ");

            // Starting at parent 0 sets Zoor_Id before deeper rows are seen.
            string s = CreateTree_save_role(0, dt, page, teaid);
            // Same branch mapping as save_qx: after the success alert it calls get_quanxian_role()
            // in the browser.
            if (!db.ExecuteSql(s))
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加成功!!!');get_quanxian_role()</script>");
            }
            else
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加失败!!!');</script>");
            }
        }

        //------------权限--------------
    }
}
