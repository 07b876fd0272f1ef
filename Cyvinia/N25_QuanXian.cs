/*
 * Renders and stores grants of the quanxian menu tree at three scopes: per teaid in
 * N25_User_Manage, per Dep_Id in N25_Dep_Manage, and per RoleID in N25_Role_Manage. load_qx and
 * load_man_nav read grants back as JSON or navigation HTML. The get_quanxian* methods walk the
 * menu tree recursively and emit nested checkbox HTML, querying each node's stored grant to set
 * its initial state. The save_* methods delete a scope's rows, then walk the same tree and read
 * the posted checkbox fields named by the render walk. They collect SQL in a shared builder, run
 * it and register an alert script. The recursive walks share instance fields holding the current
 * top-level id, so each walk has to start at parentID 0.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using NetServ.Net.Json;

namespace Cyvinia
{
    /// <summary>
    /// Instance fields carry state between recursive calls: builders, the current top-level id and
    /// leaf counters. One instance must not run two tree walks at once, and a builder keeps its
    /// content between calls unless a method empties it.
    /// </summary>
    public class N25_QuanXian
    {
      /// <summary>
      /// HTML buffer for the three render trees. Each get_quanxian* entry point empties it before
      /// recursing; every recursive level appends to it and returns the whole buffer.
      /// </summary>
      private System.Text.StringBuilder str = new System.Text.StringBuilder();
      /// <summary>
      /// SQL batch built by the save walks and returned to save_qx, save_qx_dep and save_qx_role.
      /// Nothing in these methods empties it, so it holds every statement appended on this
      /// instance.
      /// </summary>
      private System.Text.StringBuilder sqlstr = new System.Text.StringBuilder();
      private SqlDBOperate.SqlServer db = new SqlDBOperate.SqlServer("connStr[N25175_School]");
      /// <summary>
      /// Filtered view of one parent's children, replaced on every recursive call.
      /// </summary>
      private DataView dv;
      private DataTable dt;
      /// <summary>
      /// Set to the top-level id when a second-level node is entered; leaf checkbox names and leaf
      /// lookups use it as the top-level part of their key.
      /// </summary>
      private string child_Id="";
      /// <summary>
      /// Id of the top-level node being walked. A row whose menuParentID equals it is treated as
      /// second level; any other non-root row is treated as a leaf.
      /// </summary>
      private string Zoor_Id = "";
      private string  z_xm_id= "";
      /// <summary>
      /// Leaf counter for the N25_User_Manage tree. It is reset to 0 at each second-level node and
      /// adds extra row markup at leaves 11, 21, 31 and 41.
      /// </summary>
      private int count = 0;
      /// <summary>
      /// Same leaf counter as count, used for the N25_Dep_Manage tree.
      /// </summary>
      private int count3 = 0;
      /// <summary>
      /// Same leaf counter as count, used for the N25_Role_Manage tree.
      /// </summary>
      private int count1 = 0;

      /// <summary>
      /// Doubles each single quote so the value fits inside a single-quoted SQL literal, e.g. a'b
      /// becomes a''b. Null stays null and concatenates as an empty string.
      /// </summary>
      private static string SqlValue(string value)
      {
          return value == null ? null : value.Replace("'", "''");
      }

      /// <summary>
      /// Formats a value as a JavaScript call argument. An all-digit string goes in bare as a
      /// number literal, e.g. 42 stays 42; anything else becomes an escaped, double-quoted string
      /// literal, e.g. T01 becomes "T01".
      /// </summary>
      private static string ScriptArg(string value)
      {
          // All returns true for an empty sequence, so an empty string takes this branch and
          // leaves the generated argument list empty.
          if (value != null && value.All(c => c >= '0' && c <= '9'))
          {
              return value;
          }
          return HttpUtility.JavaScriptStringEncode(value, true);
      }

        //显示老师权限
        #region load_qx
      public string load_qx(string teaid)//显示老师权限
        {
            // Builds the JSON of menu grants for one teaid. Tea_type "1" gets every top-level menu
            // with its children; Tea_type "0" gets only the pages stored for it in
            // N25_User_Manage. An unknown teaid, any other Tea_type or an empty result gives "".
            StringBuilder sb = new StringBuilder();
          DataTable dt_tea_type = db.DataTable("select Tea_type from  N25_Teachar_Basic where TeaId='" + SqlValue(teaid) + "' ");
            if (dt_tea_type.Rows.Count > 0)
            {
                // Only the first matching row's Tea_type is checked, and it is compared as text,
                // so the value must stringify exactly to "1" or "0".
                if (dt_tea_type.Rows[0]["Tea_type"].ToString() == "1")
                {
                    // The left join keeps top-level menus (menuParentID 0) that have no children.
                    // Those rows carry a null child name and URL, which dtjson turns into empty
                    // strings through ToString.
                    string sql = "select a.menuName as xm,quanxian.menuName as zxm,quanxian.menuUrl as url,a.men_title " +
                     "from quanxian a left join quanxian on quanxian.menuParentID=a.menuID " +
                      " where a.menuParentID=0";
                    DataTable dt = db.DataTable(sql);
                    if (dt.Rows.Count > 0)
                    {
                        dt.TableName = "student";
                        sb.Append(dtjson(dt,teaid));
                    }
                }
                else
                {
                    if (dt_tea_type.Rows[0]["Tea_type"].ToString() == "0")
                    {
                        // Column order matters because dtjson reads only the first four columns.
                        // kk (the name of the menu whose menuID is user_mainid), menuName, menuUrl
                        // and men_title become tea0 to tea3, and menuID is left out. distinct
                        // collapses repeated grant rows that would give identical entries.
                        string sql = "select distinct  (select distinct menuName from quanxian where menuID=a.user_mainid  ) as kk,menuName,menuUrl,men_title,menuID "+
                                    " from N25_User_Manage a inner join quanxian on menuID=user_partid "+
                                    " where user_teaid='" + SqlValue(teaid) + "' ";
                        DataTable dt = db.DataTable(sql);
                        if (dt.Rows.Count > 0)
                        {
                            dt.TableName = "student";
                            sb.Append(dtjson(dt,teaid));
                        }
                    }
                }
            }
            return sb.ToString();
        }

      /// <summary>
      /// Serialises each row into {"student":[{"tea0":…,"tea1":…,"tea2":…,"tea3":…},…]} with an
      /// indented writer. The table needs at least four columns, or the column index throws
      /// IndexOutOfRangeException.
      /// </summary>
      public string dtjson(DataTable dt,string t)
      {
          NetServ.Net.Json.JsonWriter jw = new NetServ.Net.Json.IndentedJsonWriter();
          NetServ.Net.Json.JsonObject jo = new NetServ.Net.Json.JsonObject();
          NetServ.Net.Json.JsonArray ja = new NetServ.Net.Json.JsonArray();
          NetServ.Net.Json.JsonObject jo1;
          string rid = "";
          for (int j = 0; j < dt.Rows.Count; j++)
          {
              jo1 = new NetServ.Net.Json.JsonObject();
              // Columns are taken by position, not name, so tea0 is whatever the query selects
              // first.
              for (int i = 0; i < 4; i++)
              {
                  jo1.Add("tea" + i + "", dt.Rows[j][i].ToString());
              }
              ja.Add(jo1);
          }
          jo.Add("student", ja);
          jo.Write(jw);
          return jw.ToString();
      }
        #endregion

        //显示导航模块
     #region  load_man_nav
      public string load_man_nav(string teaid)
      {
          // Builds the top navigation as one ul/li per distinct men_title. Tea_type "1" lists
          // every top-level title; "0" lists only titles of the top-level menus recorded for the
          // teaid; anything else gives "".
          StringBuilder str = new StringBuilder();
          DataTable dt_tea_type = db.DataTable("select Tea_type from  N25_Teachar_Basic where TeaId='" + SqlValue(teaid) + "' ");
          if (dt_tea_type.Rows.Count > 0)
          {
              if (dt_tea_type.Rows[0]["Tea_type"].ToString() == "1")
              {
                  DataTable dt = db.DataTable("select distinct men_title from  quanxian  where menuParentID=0");
                  if (dt.Rows.Count > 0)
                  {
                      // Rows are walked from last to first while i counts up. With titles A, B, C
                      // in result order, the ids are man_nav_1 for C, man_nav_2 for B and
                      // man_nav_3 for A.
                      for (int i = 0, j = dt.Rows.Count - 1; j >= 0; j--)
                      {
                          i = i + 1;
                          // The li id and the title go to list_sub_nav. The title is placed as
                          // text inside single quotes in the handler and again as the element
                          // text.
                          str.Append("<ul><li id='man_nav_" + i + "'  onclick=list_sub_nav(id,'" + dt.Rows[j]["men_title"].ToString() + "') class='bg_image'>" +
                              dt.Rows[j]["men_title"].ToString() + "</li></ul>");
                      }
                  }
              }
              else
              {
                  if (dt_tea_type.Rows[0]["Tea_type"].ToString() == "0")
                  {
                      // Joins grant rows to quanxian through user_mainid, so titles come from the
                      // granted top-level menus. distinct collapses the many pages under one
                      // top-level menu into a single entry.
                      DataTable dt = db.DataTable("select distinct men_title from N25_User_Manage left join quanxian on menuID=user_mainid  where user_teaid='" + SqlValue(teaid) + "'");
                      if (dt.Rows.Count > 0)
                      {
                          for (int i = 0, j = dt.Rows.Count - 1; j >= 0; j--)
                          {
                              i = i + 1;
                              str.Append("<ul><li id='man_nav_" + i + "'  onclick=list_sub_nav(id,'" + dt.Rows[j]["men_title"].ToString() + "') class='bg_image'>" +
                                  dt.Rows[j]["men_title"].ToString() + "</li></ul>");
                          }
                      }
                  }
              }
          }
          return str.ToString();
      }
      #endregion
      //修改默认权限
      #region get_quanxian
      public string get_quanxian(string teaid)
      {
          // Loads the whole menu table once. The recursion filters it in memory through DataViews
          // and only queries the database for per-node grant lookups.
          dt = db.DataTable("select * from quanxian ");
          // Empties the shared buffer so the result holds only this tree, not HTML from an earlier
          // call on the instance.
          str.Remove(0, str.Length);
           
          // The id "00" gets an empty placeholder table instead of a tree.
          if (teaid != "00")
          {

              return CreateTree_1(0, dt,teaid);
          }
          else
          {
              return "<table><tr><td></td></tr></table>";
          }
      }
      /// <summary>
      /// Appends checkbox markup for every child of parentID and recurses into each, returning the
      /// shared buffer. parentID 0 gives top-level panels, a row whose parent is Zoor_Id gives a
      /// second-level row, and any other row becomes a leaf cell. Each box starts checked when a
      /// matching N25_User_Manage row exists for the teaid.
      /// </summary>
      public string CreateTree_1(int parentID, DataTable dt,string teaid)
      {

          Page page = HttpContext.Current.Handler as Page;
          dv = new DataView(dt);
          // For example, parentID 5 gives the filter [menuParentID]=5, selecting the direct
          // children of node 5 from the in-memory table.
          dv.RowFilter = "[menuParentID]=" + parentID;
          int zoor=0;
          // foreach reads dv once at loop start, so nested calls that replace the dv field do not
          // disturb this loop's enumeration.
          foreach (DataRowView dr in dv)
          {
              if (parentID == 0)
              {
                  zoor++;
                  string gx_values = "";
                  // A top-level box starts checked when any grant row for the teaid names this
                  // menu as user_mainid.
                  DataTable dt1=db.DataTable("select * from N25_User_Manage where user_mainid='"+dr["menuID"].ToString()+"' and user_teaid='"+SqlValue(teaid)+"'");
                      if (dt1.Rows.Count > 0)
                      {
                          gx_values = "checked='true' value='true' ";
                      }
                      else
                      {
                          gx_values = " value='false'";
                      }
                      // Panel layout: checkbox zoor_{menuID}, then two anchors hide_ and show_ of
                      // which show_ starts hidden. Next comes a div whose id is the menuID,
                      // wrapping a table that the recursive call fills. The zoor_ name here is
                      // what the save walk reads back.
                      str.Append("<div  style='padding:0px' class='panel'><table border='0' cellpadding='1' cellspacing='1'" +
                        "style='background-color:#4499EE;'width='100%';><tr><td style='width:15px'><input   type='checkbox'  "+gx_values+" " +
                     "id='zoor_" + dr["menuID"].ToString() + "' name='zoor_" + dr["menuID"].ToString() + "'   onclick=selectCheckBoxes('" +
                       dr["menuID"].ToString() + "',this.checked,this)  style='cursor:pointer;'/></td><td style='height:35px'>" +
                       "<a id='hide_" + dr["menuID"].ToString() + "' onclick='ll_hide(" + dr["menuID"].ToString() + ")' style='font-sizF:large; font-stylF:normal;  font-family:仿宋_GB2312; font-weight:bold;cursor:pointer; '>" +
                       dr["menuName"].ToString() + "</a>"+
                       "<a  id='show_" + dr["menuID"].ToString() + "' onclick='ll_show(" + dr["menuID"].ToString() + ")' " +
                       "style='font-sizF:large; font-stylF:normal;  font-family:仿宋_GB2312; font-weight:bold;display:none;cursor:pointer; '>" + dr["menuName"].ToString() + "</a>" +
                       "</td></tr></table> " +
                       "<div style='padding-left:30px;padding-top:3px' id=" + dr["menuID"].ToString() + ">" +
                       "<table border='0' cellpadding='1' cellspacing='1'style='padding:10px;'    >");

                      // Must be set before recursing, because child rows are classed as second
                      // level by comparing their menuParentID with Zoor_Id.
                      Zoor_Id = dr["menuID"].ToString();
                      CreateTree_1(int.Parse(dr["menuID"].ToString()), dt,teaid);
                      // Closes the table, inner div and panel div opened above, after all
                      // descendants have been written inside them.
                      str.Append("</table></div></div>");
                  

              }
              else
              {
                  string gx_values = "";
                  // True only for direct children of the current top-level node; deeper rows fail
                  // the test and fall to the leaf branch.
                  if (Zoor_Id == dr["menuParentID"].ToString())
                  {
                      // Restarts leaf numbering so the row-break points count from the first leaf
                      // of each second-level node.
                      count = 0;
                      // Second-level state matches on user_partid (this node) and user_mainid (its
                      // top-level parent) for the teaid.
                      DataTable dt1 = db.DataTable("select * from N25_User_Manage where user_partid='" + dr["menuID"].ToString() + "' and user_mainid='" + dr["menuParentID"].ToString() + "' and user_teaid='" + SqlValue(teaid) + "'  ");
                      if (dt1.Rows.Count > 0)
                      {
                          gx_values = "checked='true' value='true'";
                      }
                      else
                      {
                          gx_values = " value='false'";
                      }
                      // The checkbox is named ck_{top}_{id}, e.g. ck_3_17 for node 17 under
                      // top-level 3. The recursion below writes the leaves inside this same cell.
                      str.Append("<tr><td align='left' ><table border='0' cellpadding='0' cellspacing='0'  ><tr><td style='background-color:#8EC2F5;height:30px' align='left' width='120px'>" +
                       "<input type='checkbox' " + gx_values + " style='cursor:pointer;' onclick=list_chick_1(this," + dr["menuParentID"].ToString() + "," + dr["menuID"].ToString() + ") id='ck_" + dr["menuID"].ToString() + "' name='ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString() + "'/> " +
                          dr["menuName"].ToString());
                      // Stores the top-level id (this row's parent) for the leaves' names and
                      // lookups.
                      child_Id = dr["menuParentID"].ToString();
                      // Recurses so this node's children become leaf cells; their parent is this
                      // node, not Zoor_Id.
                      CreateTree_1(int.Parse(dr["menuID"].ToString()), dt,teaid);
                      str.Append("</td></tr></table></td></tr>");
                  }
                  else
                  {
                      // A leaf matches on user_page (itself), user_partid (its parent) and
                      // user_mainid (child_Id, the top-level id).
                      DataTable dt1 = db.DataTable("select * from N25_User_Manage where user_page='" + dr["menuID"].ToString() + "'" +
                                      "and user_partid='" + dr["menuParentID"].ToString() + "' and user_mainid='" + child_Id + "' and user_teaid='" + SqlValue(teaid) + "' ");
                      if (dt1.Rows.Count > 0)
                      {
                          gx_values = "checked='true' value='true'";
                      }
                      else
                      {
                          gx_values = " value='false'";
                      }
                        // Rows below a leaf also reach this branch and share this counter, since
                        // their parent is not Zoor_Id either.
                        count++;
                          // With 12 leaves under one second-level node, leaves 1–10 are plain
                          // cells. Leaf 11 is preceded by a row start with an empty shaded cell
                          // and followed by the row end below. Leaf 12 is a plain cell again.
                          if (count == (10 + 1) || (count == (20 + 1)) || (count == (30 + 1)) || (count == (40 + 1)))
                          {
                              str.Append("<tr><td style='background-color:#8EC2F5;height:30px' align='left' width='120px' ></td>");
                          }
                          // The leaf checkbox name child_{top}_{id} is the key CreateTree_save
                          // looks for. Its id attribute child_{parent} is shared by all siblings.
                          str.Append("<td align='left'style='height:30px;width:95px;border-right: darkgray 1px solid; border-top: darkgray 1px solid;  border-bottom: darkgray 1px solid;'   >" +
                                "<input style='cursor:pointer;' type='checkbox'" + gx_values + " id='child_" + dr["menuParentID"].ToString() + "' onclick='child_check(this," + child_Id + "," + dr["menuParentID"].ToString() + ")' name='child_" + child_Id + "_" + dr["menuID"].ToString() + "'/>" + dr["menuName"].ToString() + "");

                          CreateTree_1(int.Parse(dr["menuID"].ToString()), dt,teaid);

                          if (count == (10 + 1) || (count == (20 + 1)) || (count == (30 + 1)) || (count == (40 + 1)))
                          {
                              str.Append("</tr>");
                          }
                      

                  }
              }
          }
          // Every level returns the same shared buffer, so the outermost call's return value holds
          // the full tree.
          return str.ToString();
      }
      #endregion
      #region CreateTree_save
      /// <summary>
      /// Walks the tree in the same order as CreateTree_1 and reads the posted checkbox values
      /// named there, appending an N25_User_Manage insert for each selected grant. Only a posted
      /// value of exactly "true" counts; a checkbox is posted only when checked, carrying its value
      /// attribute. Top-level boxes and second-level nodes that have children produce no rows
      /// themselves.
      /// </summary>
      public string CreateTree_save(int parentID, DataTable dt, Page page ,string teaid)
      {

          dv = new DataView(dt);
          dv.RowFilter = "[menuParentID]=" + parentID;
          int zoor = 0;
          string sql, gx_values1, gx_values;
          foreach (DataRowView dr in dv)
          {
              if (parentID == 0)
              {
                  zoor++;
                  sql = "";
                  gx_values1 = "";
                  // Form returns null for a name that was not posted, so this test separates
                  // absent boxes from posted ones.
                  if (page.Request.Form["zoor_" + dr["menuID"].ToString()] != null)
                  {
                      gx_values1 = page.Request.Form["zoor_" + dr["menuID"].ToString()].ToString();
                  }
                  gx_values = "";
                  if (gx_values1 == "true")
                  {
                      gx_values = "checked='true' value='true'";
                  }
                  else
                  {
                      gx_values = " value='false'";
                  }
                  
                      // Sets the top-level id so that children are classed as second level and so
                      // that inserts record it as user_mainid.
                      Zoor_Id = dr["menuID"].ToString();
                      CreateTree_save(int.Parse(dr["menuID"].ToString()), dt,page,teaid);
              }
              else
              {
                  sql = "";
                  if (Zoor_Id.ToString()==dr["menuParentID"].ToString())
                  {
                      gx_values1="";
                      // Counts this node's children in quanxian. A node with children gets its
                      // grants only through its leaves; a childless one is granted directly.
                      DataTable shuliang1 = db.DataTable("select count(*) from quanxian where menuParentID='" + dr["menuID"].ToString() + "' ");
                      int shuliang2 = int.Parse(shuliang1.Rows[0][0].ToString());
                      if (shuliang2 > 0)
                      {
                          if (page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()] != null)
                          {
                              gx_values1 = page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()].ToString();
                          }
                          gx_values = "";
                          if (gx_values1 == "true")
                          {
                              gx_values = "checked='true' value='true'";
                          }
                          else
                          {
                              gx_values = " value='false'";
                          }
                      }
                      else
                      {
                          // Childless second-level node: when posted "true" it is stored with
                          // user_partid and user_page both set to its own id and an empty
                          // user_action.
                          if (page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()] != null)
                          {

                              gx_values1 = page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()].ToString();
                              if (gx_values1 == "true")
                              {
                                  sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlValue(teaid) + "','" + Zoor_Id.ToString() + "','" + dr["menuID"].ToString() + "','" + dr["menuID"].ToString() + "','')");
                              }
                          }
                      }
 
                      // Same bookkeeping as the render walk, so leaf field names built from
                      // child_Id match the names that walk wrote.
                      child_Id = dr["menuParentID"].ToString();
                      z_xm_id = dr["menuID"].ToString();
                      CreateTree_save(int.Parse(dr["menuID"].ToString()), dt,page,teaid);
                  }
                  else
                  {
                      gx_values1 = "";gx_values="";
                      // Leaf key is child_{top}_{id}. When posted "true", a row is appended with
                      // user_partid as the parent, user_page as the leaf and menuName as
                      // user_action.
                      if (page.Request.Form["child_" + child_Id + "_" + dr["menuID"].ToString()] != null)
                      {
                          gx_values1 = page.Request.Form["child_" + child_Id + "_" + dr["menuID"].ToString()].ToString();
                          if (gx_values1 == "true")
                          {
                              gx_values = "checked='true' value='true'";
                              sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlValue(teaid) + "','" + Zoor_Id.ToString() + "','" + dr["menuParentID"].ToString() + "','" + dr["menuID"].ToString() + "','" + SqlValue(dr["menuName"].ToString()) + "')");
                          }
                          else
                          {
                              gx_values = " value='false'";
                          }

                      }
                      // Recursion continues below leaves so deeper rows are read too, all under
                      // the same Zoor_Id and child_Id.
                      CreateTree_save(int.Parse(dr["menuID"].ToString()), dt,page,teaid);
                  }
              }
          }
          // Returns the accumulated batch; the statements this method appends have no separators
          // between them.
          return sqlstr.ToString();
      }
      /// <summary>
      /// Replaces the grants of one teaid: its N25_User_Manage rows are deleted first, then the
      /// insert batch built from the posted form is run. A box left unchecked therefore ends up
      /// with no row.
      /// </summary>
      public void save_qx(string teaid, Page page)
      {
          // Runs as a separate ExecuteSql call, before the batch is built from the form.
          db.ExecuteSql("delete from N25_User_Manage where user_teaid='" + SqlValue(teaid) + "'");
          // Reloads the whole menu table into the shared dt field for the walk.
          dt = db.DataTable("select * from quanxian ");
          string sql = CreateTree_save(0, dt,page,teaid);
          // The first script, which calls get_quanxian() to reload the tree, is registered when
          // ExecuteSql returns false; the second when it returns true. Both use type string and
          // key "fds", so one alert is registered per call.
          if (!db.ExecuteSql(sql))
          {
              page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加成功!!!');get_quanxian()</script>");
          }
          else
          {
              page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加失败!!!');</script>");
          }
      }
      #endregion

      #region  get_quanxian_Dep
      /// <summary>
      /// Same entry pattern as get_quanxian, but renders grants from N25_Dep_Manage, with teaid
      /// matched against Dep_Id.
      /// </summary>
      public string get_quanxian_Dep(string teaid)
      {
          dt = db.DataTable("select * from quanxian ");
          // Empties the shared buffer, as get_quanxian does, so only this tree is returned.
          str.Remove(0, str.Length);
           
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
      /// Markup and field names are identical to CreateTree_1, so the same page handlers and the
      /// same save naming apply. Lookups use Dep_mainid, Dep_partid and Dep_page keyed by Dep_Id,
      /// and leaves are numbered with count3.
      /// </summary>
      public string CreateTree_Dep(int parentID, DataTable dt, string teaid)
      {

          Page page = HttpContext.Current.Handler as Page;
          dv = new DataView(dt);
          dv.RowFilter = "[menuParentID]=" + parentID;
          int zoor = 0;
          foreach (DataRowView dr in dv)
          {
              if (parentID == 0)
              {
                  zoor++;
                  string gx_values = "";
                  // Top-level state: checked when any N25_Dep_Manage row for the id has this menu
                  // as Dep_mainid.
                  DataTable dt1 = db.DataTable("select * from N25_Dep_Manage where Dep_mainid='" + dr["menuID"].ToString() + "' and Dep_Id='" + SqlValue(teaid) + "'");
                  if (dt1.Rows.Count > 0)
                  {
                      gx_values = "checked='true' value='true' ";
                  }
                  else
                  {
                      gx_values = " value='false'";
                  }
                  str.Append("<div  style='padding:0px' class='panel'><table border='0' cellpadding='1' cellspacing='1'" +
                    "style='background-color:#4499EE;'width='100%';><tr><td style='width:15px'><input   type='checkbox'" + gx_values + " " +
                 "id='zoor_" + dr["menuID"].ToString() + "' name='zoor_" + dr["menuID"].ToString() + "'   onclick=selectCheckBoxes('" +
                   dr["menuID"].ToString() + "',this.checked,this)  style='cursor:pointer;'/></td><td style='height:35px'>" +
                   "<a id='hide_" + dr["menuID"].ToString() + "' onclick='ll_hide(" + dr["menuID"].ToString() + ")' style='font-sizF:large; font-stylF:normal;  font-family:仿宋_GB2312; font-weight:bold;cursor:pointer; '>" +
                   dr["menuName"].ToString() + "</a>" +
                   "<a  id='show_" + dr["menuID"].ToString() + "' onclick='ll_show(" + dr["menuID"].ToString() + ")' " +
                   "style='font-sizF:large; font-stylF:normal;  font-family:仿宋_GB2312; font-weight:bold;display:none;cursor:pointer; '>" + dr["menuName"].ToString() + "</a>" +
                   "</td></tr></table> " +
                   "<div style='padding-left:30px;padding-top:3px' id=" + dr["menuID"].ToString() + ">" +
                   "<table border='0' cellpadding='1' cellspacing='1'style='padding:10px;'    >");

                  Zoor_Id = dr["menuID"].ToString();
                  CreateTree_Dep(int.Parse(dr["menuID"].ToString()), dt, teaid);
                  str.Append("</table></div></div>");


              }
              else
              {
                  string gx_values = "";
                  if (Zoor_Id == dr["menuParentID"].ToString())
                  {
                      count3 = 0;
                      // Second-level lookup on Dep_partid (this node) and Dep_mainid (its parent);
                      // count3 was reset just above.
                      DataTable dt1 = db.DataTable("select * from N25_Dep_Manage where Dep_partid='" + dr["menuID"].ToString() + "' and Dep_mainid='" + dr["menuParentID"].ToString() + "' and Dep_Id='" + SqlValue(teaid) + "'  ");
                      if (dt1.Rows.Count > 0)
                      {
                          gx_values = "checked='true' value='true'";
                      }
                      else
                      {
                          gx_values = " value='false'";
                      }
                      str.Append("<tr><td align='left' ><table border='0' cellpadding='0' cellspacing='0'  ><tr><td style='background-color:#8EC2F5;height:30px' align='left' width='120px'>" +
                       "<input type='checkbox' " + gx_values + " style='cursor:pointer;' onclick=list_chick_1(this," + dr["menuParentID"].ToString() + "," + dr["menuID"].ToString() + ") id='ck_" + dr["menuID"].ToString() + "' name='ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString() + "'/> " +
                          dr["menuName"].ToString());
                      // child_Id and Zoor_Id are the same fields the other trees use, so this walk
                      // must not interleave with another on this instance.
                      child_Id = dr["menuParentID"].ToString();
                      CreateTree_Dep(int.Parse(dr["menuID"].ToString()), dt,teaid);
                      str.Append("</td></tr></table></td></tr>");
                  }
                  else
                  {
                      // Leaf lookup on Dep_page (itself), Dep_partid (its parent) and Dep_mainid
                      // (child_Id).
                      DataTable dt1 = db.DataTable("select * from N25_Dep_Manage where Dep_page='" + dr["menuID"].ToString() + "'" +
                                      "and Dep_partid='" + dr["menuParentID"].ToString() + "' and Dep_mainid='" + child_Id + "' and Dep_Id='" + SqlValue(teaid) + "' ");
                      if (dt1.Rows.Count > 0)
                      {
                          gx_values = "checked='true' value='true'";
                      }
                      else
                      {
                          gx_values = " value='false'";
                      }
                      // Same row-break rule at leaves 11, 21, 31 and 41 as the user tree, using
                      // its own counter.
                      count3++;
                      if (count3 == (10 + 1) || (count3 == (20 + 1)) || (count3 == (30 + 1)) || (count3 == (40 + 1)))
                      {
                          str.Append("<tr><td style='background-color:#8EC2F5;height:30px' align='left' width='120px' ></td>");
                      }
                      str.Append("<td align='left'style='height:30px;width:95px;border-right: darkgray 1px solid; border-top: darkgray 1px solid;  border-bottom: darkgray 1px solid;'   >" +
                            "<input style='cursor:pointer;' type='checkbox' " + gx_values + " id='child_" + dr["menuParentID"].ToString() + "' onclick='child_check(this," + child_Id + "," + dr["menuParentID"].ToString() + ")' name='child_" + child_Id + "_" + dr["menuID"].ToString() + "'/>" + dr["menuName"].ToString() + "");

                      CreateTree_Dep(int.Parse(dr["menuID"].ToString()), dt,teaid);

                      if (count3 == (10 + 1) || (count3 == (20 + 1)) || (count3 == (30 + 1)) || (count3 == (40 + 1)))
                      {
                          str.Append("</tr>");
                      }


                  }
              }
          }
          return str.ToString();
      }
      #endregion
      #region CreateTree_save_dep
      /// <summary>
      /// Builds N25_Dep_Manage inserts like CreateTree_save, and also syncs N25_User_Manage for
      /// every TeaId whose TeaDepId equals teaid. A selected page adds a user row where that TeaId
      /// has none for the page; an unselected one adds a delete for the matching row. The existence
      /// checks run while the batch is built, before any of it executes.
      /// </summary>
      public string CreateTree_save_dep(int parentID, DataTable dt, Page page, string teaid)
      {

          dv = new DataView(dt);
          dv.RowFilter = "[menuParentID]=" + parentID;
          int zoor = 0;
          string sql, gx_values1, gx_values;
          foreach (DataRowView dr in dv)
          {
              if (parentID == 0)
              {
                  zoor++;
                  sql = "";
                  gx_values1 = "";
                  if (page.Request.Form["zoor_" + dr["menuID"].ToString()] != null)
                  {
                      gx_values1 = page.Request.Form["zoor_" + dr["menuID"].ToString()].ToString();
                  }
                  gx_values = "";
                  if (gx_values1 == "true")
                  {
                      gx_values = "checked='true' value='true'";
                  }
                  else
                  {
                      gx_values = " value='false'";
                  }

                  Zoor_Id = dr["menuID"].ToString();
                  CreateTree_save_dep(int.Parse(dr["menuID"].ToString()), dt, page, teaid);
              }
              else
              {
                  sql = "";
                  // Second-level branch: nodes with children only read their state, while
                  // childless nodes are granted or revoked directly below.
                  if (Zoor_Id.ToString() == dr["menuParentID"].ToString())
                  {
                      gx_values1 = "";
                      // count(*) without grouping returns exactly one row, so Rows[0][0] is
                      // present; parsing its text gives the child count.
                      DataTable shuliang1 = db.DataTable("select count(*) from quanxian where menuParentID='" + dr["menuID"].ToString() + "' ");
                      int shuliang2 = int.Parse(shuliang1.Rows[0][0].ToString());
                      if (shuliang2 > 0)
                      {
                          if (page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()] != null)
                          {
                              gx_values1 = page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()].ToString();
                          }
                          gx_values = "";
                          if (gx_values1 == "true")
                          {
                              gx_values = "checked='true' value='true'";
                          }
                          else
                          {
                              gx_values = " value='false'";
                          }
                      }
                      else
                      {
                          if (page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()] != null)
                          {

                              gx_values1 = page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()].ToString();
                              if (gx_values1 == "true")
                              {
                                  // Childless second-level node posted "true": recorded for the
                                  // Dep_Id with Dep_partid and Dep_page both set to its own id.
                                  sqlstr.Append("insert into N25_Dep_Manage (Dep_Id,Dep_mainid,Dep_partid,Dep_page,Dep_action)values('" + SqlValue(teaid) + "','" + Zoor_Id.ToString() + "','" + dr["menuID"].ToString() + "','" + dr["menuID"].ToString() + "','')");

                                  // Each TeaId with TeaDepId equal to teaid receives the grant
                                  // unless it already has a user row for this page; existing rows
                                  // are left as they are.
                                  DataTable these = db.DataTable("select TeaId from N25_Teachar_Basic where TeaDepId='" + SqlValue(teaid) + "'");
                                  if (these.Rows.Count > 0)
                                  {
                                      for (int i = 0; i < these.Rows.Count; i++)
                                      {
                                          // This local DataTable named count hides the int field
                                          // count inside the loop. The test matches user_page
                                          // only, so a row for this page under any user_mainid or
                                          // user_partid counts as existing.
                                          DataTable count = db.DataTable("select count(*) from N25_User_Manage where  user_teaid='" + SqlValue(these.Rows[i]["TeaId"].ToString()) + "' and  user_page='" + dr["menuID"].ToString() + "' ");
                                          int count_1 = 0;
                                          count_1 = int.Parse(count.Rows[0][0].ToString());
                                          if (count_1 == 0)
                                          {
                                              sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlValue(these.Rows[i]["TeaId"].ToString()) + "','" + Zoor_Id.ToString() + "','" + dr["menuID"].ToString() + "','" + dr["menuID"].ToString() + "','') ");
                                          }
                                      }
                                  }
                              }
                              else
                              {
                                  // Posted but not "true": each matching TeaId gets a delete for
                                  // the exact user row this node would have produced.
                                  DataTable these = db.DataTable("select TeaId from N25_Teachar_Basic where TeaDepId='" + SqlValue(teaid) + "'");
                                  if (these.Rows.Count > 0)
                                  {
                                      for (int i = 0; i < these.Rows.Count; i++)
                                      {
                                          // Each delete ends with "; ", separating it from the
                                          // next statement in the batch.
                                          sqlstr.Append("delete from  N25_User_Manage  where user_teaid='" + SqlValue(these.Rows[i]["TeaId"].ToString()) + "' and user_mainid ='" + Zoor_Id.ToString() + "' and user_partid= '" + dr["menuID"].ToString() + "' and user_page='" + dr["menuID"].ToString() + "'; ");

                                      }
                                  }
                              }
                          }
                          else
                          {
                              // Box not posted at all: the same deletes as for an unselected
                              // value, so unchecking this page here removes it from those TeaIds
                              // too.
                              DataTable these = db.DataTable("select TeaId from N25_Teachar_Basic where TeaDepId='" + SqlValue(teaid) + "'");
                              if (these.Rows.Count > 0)
                              {
                                  for (int i = 0; i < these.Rows.Count; i++)
                                  {
                                      sqlstr.Append("delete from  N25_User_Manage  where user_teaid='" + SqlValue(these.Rows[i]["TeaId"].ToString()) + "' and user_mainid ='" + Zoor_Id.ToString() + "' and user_partid= '" + dr["menuID"].ToString() + "' and user_page='" + dr["menuID"].ToString() + "'; ");

                                  }
                              }
                          }
                      }

                      child_Id = dr["menuParentID"].ToString();
                      z_xm_id = dr["menuID"].ToString();
                      CreateTree_save_dep(int.Parse(dr["menuID"].ToString()), dt, page, teaid);
                  }
                  else
                  {
                      gx_values1 = ""; gx_values = "";
                      // Leaf key is child_{top}_{id}, as written by CreateTree_Dep.
                      if (page.Request.Form["child_" + child_Id + "_" + dr["menuID"].ToString()] != null)
                      {
                          gx_values1 = page.Request.Form["child_" + child_Id + "_" + dr["menuID"].ToString()].ToString();
                          if (gx_values1 == "true")
                          {
                              gx_values = "checked='true' value='true'";
                              // Leaf row for the Dep_Id: Dep_partid is the parent, Dep_page is the
                              // leaf and Dep_action is menuName.
                              sqlstr.Append("insert into N25_Dep_Manage (Dep_Id,Dep_mainid,Dep_partid,Dep_page,Dep_action)values('" + SqlValue(teaid) + "','" + Zoor_Id.ToString() + "','" + dr["menuParentID"].ToString() + "','" + dr["menuID"].ToString() + "','" + SqlValue(dr["menuName"].ToString()) + "')");

                              // Same per-TeaId sync as for childless second-level nodes, with
                              // user_partid set to the leaf's parent and menuName as user_action.
                              DataTable these = db.DataTable("select TeaId from N25_Teachar_Basic where TeaDepId='" + SqlValue(teaid) + "'");
                              if (these.Rows.Count > 0)
                              {
                                  for (int i = 0; i < these.Rows.Count; i++)
                                  {
                                      // The existence check matches user_page only. For example,
                                      // if a TeaId already has a row with user_page 42, leaf 42
                                      // adds nothing for it.
                                      DataTable count = db.DataTable("select count(*) from N25_User_Manage where  user_teaid='" + SqlValue(these.Rows[i]["TeaId"].ToString()) + "' and  user_page='" + dr["menuID"].ToString() + "' ");
                                      int count_1=0;
                                          count_1=int.Parse(count.Rows[0][0].ToString());
                                      if (count_1 == 0)
                                      {
                                          sqlstr.Append("insert into N25_User_Manage (user_teaid,user_mainid,user_partid,user_page,user_action)values('" + SqlValue(these.Rows[i]["TeaId"].ToString()) + "','" + Zoor_Id.ToString() + "','" + dr["menuParentID"].ToString() + "','" + dr["menuID"].ToString() + "','" + SqlValue(dr["menuName"].ToString()) + "') ");
                                      }
                                  }
                              }
                          }
                          else
                          {
                              gx_values = " value='false'";
                          }

                      }
                      else
                      {
                          // Leaf absent from the post: a delete for each TeaId matching top-level,
                          // parent and leaf. A leaf posted with a value other than "true" gets
                          // neither an insert nor a delete.
                          DataTable these = db.DataTable("select TeaId from N25_Teachar_Basic where TeaDepId='" + SqlValue(teaid) + "'");
                          if (these.Rows.Count > 0)
                          {
                              for (int i = 0; i < these.Rows.Count; i++)
                              {
                                  sqlstr.Append("delete from  N25_User_Manage  where user_teaid='" + SqlValue(these.Rows[i]["TeaId"].ToString()) + "' and user_mainid ='" + Zoor_Id.ToString() + "' and user_partid= '" + dr["menuParentID"].ToString() + "' and user_page='" + dr["menuID"].ToString() + "'; ");

                              }
                          }
                      }
                      // Descends below leaves, keeping the same Zoor_Id and child_Id.
                      CreateTree_save_dep(int.Parse(dr["menuID"].ToString()), dt, page, teaid);
                  }
              }
          }
          // Returns the full batch: N25_Dep_Manage inserts plus the N25_User_Manage inserts and
          // deletes.
          return sqlstr.ToString();
      }
      /// <summary>
      /// Deletes every N25_Dep_Manage row for the id, then runs the batch. N25_User_Manage changes
      /// only through the statements in that batch, not through this first delete.
      /// </summary>
      public void save_qx_dep(string teaid, Page page)
      {
          db.ExecuteSql("delete from N25_Dep_Manage where Dep_Id='" + SqlValue(teaid) + "';");
          dt = db.DataTable("select * from quanxian ");
          string sql = CreateTree_save_dep(0, dt, page, teaid);
          // Script choice follows ExecuteSql's return value as in save_qx. The first script
          // reloads through get_quanxian_Dep1, with teaid passed through ScriptArg; for example, 7
          // becomes get_quanxian_Dep1(7).
          if (!db.ExecuteSql(sql))
          {
              page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加成功!!!');get_quanxian_Dep1("+ScriptArg(teaid)+");</script>");
          }
          else
          {
              page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('权限添加失败!!!');</script>");
          }
      }
      #endregion
      #region  get_quanxian_role
      /// <summary>
      /// Same entry pattern for N25_Role_Manage, with teaid matched against RoleID.
      /// </summary>
      public string get_quanxian_role(string teaid)
      {
          dt = db.DataTable("select * from quanxian ");
          str.Remove(0, str.Length);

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
      /// Same markup and field names as CreateTree_1. Lookups use zoorid for the top-level id,
      /// partid for the second-level id and menuID for the leaf, and leaves are numbered with
      /// count1.
      /// </summary>
      public string CreateTree_role(int parentID, DataTable dt, string teaid)
      {

          Page page = HttpContext.Current.Handler as Page;
          dv = new DataView(dt);
          dv.RowFilter = "[menuParentID]=" + parentID;
          int zoor = 0;
          foreach (DataRowView dr in dv)
          {
              if (parentID == 0)
              {
                  zoor++;
                  string gx_values = "";
                  // Top-level state: checked when any N25_Role_Manage row for the RoleID has this
                  // menu as zoorid.
                  DataTable dt1 = db.DataTable("select * from N25_Role_Manage where zoorid='" + dr["menuID"].ToString() + "' and RoleID='" + SqlValue(teaid) + "'");
                  if (dt1.Rows.Count > 0)
                  {
                      gx_values = "checked='true' value='true' ";
                  }
                  else
                  {
                      gx_values = " value='false'";
                  }
                  str.Append("<div  style='padding:0px' class='panel'><table border='0' cellpadding='1' cellspacing='1'" +
                    "style='background-color:#4499EE;'width='100%';><tr><td style='width:15px'><input   type='checkbox'  "+gx_values+" " +
                 "id='zoor_" + dr["menuID"].ToString() + "' name='zoor_" + dr["menuID"].ToString() + "'   onclick=selectCheckBoxes('" +
                   dr["menuID"].ToString() + "',this.checked,this)  style='cursor:pointer;'/></td><td style='height:35px'>" +
                   "<a id='hide_" + dr["menuID"].ToString() + "' onclick='ll_hide(" + dr["menuID"].ToString() + ")' style='font-sizF:large; font-stylF:normal;  font-family:仿宋_GB2312; font-weight:bold;cursor:pointer; '>" +
                   dr["menuName"].ToString() + "</a>" +
                   "<a  id='show_" + dr["menuID"].ToString() + "' onclick='ll_show(" + dr["menuID"].ToString() + ")' " +
                   "style='font-sizF:large; font-stylF:normal;  font-family:仿宋_GB2312; font-weight:bold;display:none;cursor:pointer; '>" + dr["menuName"].ToString() + "</a>" +
                   "</td></tr></table> " +
                   "<div style='padding-left:30px;padding-top:3px' id=" + dr["menuID"].ToString() + ">" +
                   "<table border='0' cellpadding='1' cellspacing='1'style='padding:10px;'    >");

                  Zoor_Id = dr["menuID"].ToString();
                  CreateTree_role(int.Parse(dr["menuID"].ToString()), dt, teaid);
                  str.Append("</table></div></div>");


              }
              else
              {
                  string gx_values = "";
                  if (Zoor_Id == dr["menuParentID"].ToString())
                  {
                      // Restarts leaf numbering for this second-level node's row breaks at 11, 21,
                      // 31 and 41.
                      count1 = 0;
                      // Second-level state matches partid (this node) and zoorid (its parent) for
                      // the RoleID.
                      DataTable dt1 = db.DataTable("select * from N25_Role_Manage where partid='" + dr["menuID"].ToString() + "' and zoorid='" + dr["menuParentID"].ToString() + "' and RoleID='" + SqlValue(teaid) + "'  ");
                      if (dt1.Rows.Count > 0)
                      {
                          gx_values = "checked='true' value='true'";
                      }
                      else
                      {
                          gx_values = " value='false'";
                      }
                      str.Append("<tr><td align='left' ><table border='0' cellpadding='0' cellspacing='0'  ><tr><td style='background-color:#8EC2F5;height:30px' align='left' width='120px'>" +
                       "<input type='checkbox' " + gx_values + " style='cursor:pointer;' onclick=list_chick_1(this," + dr["menuParentID"].ToString() + "," + dr["menuID"].ToString() + ") id='ck_" + dr["menuID"].ToString() + "' name='ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString() + "'/> " +
                          dr["menuName"].ToString());
                      child_Id = dr["menuParentID"].ToString();
                      CreateTree_role(int.Parse(dr["menuID"].ToString()), dt, teaid);
                      str.Append("</td></tr></table></td></tr>");
                  }
                  else
                  {
                      // Leaf state matches menuID (itself), partid (its parent) and zoorid
                      // (child_Id).
                      DataTable dt1 = db.DataTable("select * from N25_Role_Manage where menuID='" + dr["menuID"].ToString() + "'" +
                                      "and partid='" + dr["menuParentID"].ToString() + "' and zoorid='" + child_Id + "' and RoleID='" + SqlValue(teaid) + "' ");
                      if (dt1.Rows.Count > 0)
                      {
                          gx_values = "checked='true' value='true'";
                      }
                      else
                      {
                          gx_values = " value='false'";
                      }
                      count1++;
                      if (count1 == (10 + 1) || (count1 == (20 + 1)) || (count1 == (30 + 1)) || (count1 == (40 + 1)))
                      {
                          str.Append("<tr><td style='background-color:#8EC2F5;height:30px' align='left' width='120px' ></td>");
                      }
                      str.Append("<td align='left'style='height:30px;width:95px;border-right: darkgray 1px solid; border-top: darkgray 1px solid;  border-bottom: darkgray 1px solid;'   >" +
                            "<input style='cursor:pointer;' type='checkbox' " + gx_values + " id='child_" + dr["menuParentID"].ToString() + "' onclick='child_check(this," + child_Id + "," + dr["menuParentID"].ToString() + ")' name='child_" + child_Id + "_" + dr["menuID"].ToString() + "'/>" + dr["menuName"].ToString() + "");

                      CreateTree_role(int.Parse(dr["menuID"].ToString()), dt, teaid);

                      if (count1 == (10 + 1) || (count1 == (20 + 1)) || (count1 == (30 + 1)) || (count1 == (40 + 1)))
                      {
                          str.Append("</tr>");
                      }


                  }
              }
          }
          return str.ToString();
      }
      #endregion
      #region CreateTree_save_role
      /// <summary>
      /// Same walk and form names as CreateTree_save, but writes N25_Role_Manage rows and touches
      /// no other table.
      /// </summary>
      public string CreateTree_save_role(int parentID, DataTable dt, Page page, string teaid)
      {

          dv = new DataView(dt);
          dv.RowFilter = "[menuParentID]=" + parentID;
          int zoor = 0;
          string sql, gx_values1, gx_values;
          foreach (DataRowView dr in dv)
          {
              if (parentID == 0)
              {
                  zoor++;
                  sql = "";
                  gx_values1 = "";
                  if (page.Request.Form["zoor_" + dr["menuID"].ToString()] != null)
                  {
                      gx_values1 = page.Request.Form["zoor_" + dr["menuID"].ToString()].ToString();
                  }
                  gx_values = "";
                  if (gx_values1 == "true")
                  {
                      gx_values = "checked='true' value='true'";
                  }
                  else
                  {
                      gx_values = " value='false'";
                  }

                  Zoor_Id = dr["menuID"].ToString();
                  CreateTree_save_role(int.Parse(dr["menuID"].ToString()), dt, page, teaid);
              }
              else
              {
                  sql = "";
                  if (Zoor_Id.ToString() == dr["menuParentID"].ToString())
                  {
                      gx_values1 = "";
                      DataTable shuliang1 = db.DataTable("select count(*) from quanxian where menuParentID='" + dr["menuID"].ToString() + "' ");
                      int shuliang2 = int.Parse(shuliang1.Rows[0][0].ToString());
                      if (shuliang2 > 0)
                      {
                          if (page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()] != null)
                          {
                              gx_values1 = page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()].ToString();
                          }
                          gx_values = "";
                          if (gx_values1 == "true")
                          {
                              gx_values = "checked='true' value='true'";
                          }
                          else
                          {
                              gx_values = " value='false'";
                          }
                      }
                      else
                      {
                          if (page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()] != null)
                          {

                              gx_values1 = page.Request.Form["ck_" + dr["menuParentID"].ToString() + "_" + dr["menuID"].ToString()].ToString();
                              if (gx_values1 == "true")
                              {
                                  // Childless second-level node posted "true": menuID and partid
                                  // are both its own id, zoorid is the top-level id and rol_action
                                  // is empty.
                                  sqlstr.Append("insert into N25_Role_Manage (RoleID,menuID,partid,zoorid,rol_action)values('" + SqlValue(teaid) + "','" + dr["menuID"].ToString() + "','" + dr["menuID"].ToString() + "','" + Zoor_Id + "','' )");
                              }
                          }
                      }

                      child_Id = dr["menuParentID"].ToString();
                      z_xm_id = dr["menuID"].ToString();
                      CreateTree_save_role(int.Parse(dr["menuID"].ToString()), dt, page, teaid);
                  }
                  else
                  {
                      gx_values1 = ""; gx_values = "";
                      if (page.Request.Form["child_" + child_Id + "_" + dr["menuID"].ToString()] != null)
                      {
                          gx_values1 = page.Request.Form["child_" + child_Id + "_" + dr["menuID"].ToString()].ToString();
                          if (gx_values1 == "true")
                          {
                              gx_values = "checked='true' value='true'";
                              // Leaf posted "true": menuID is the leaf, partid its parent, zoorid
                              // the top-level id and rol_action is menuName.
                              sqlstr.Append("insert into N25_Role_Manage (RoleID,menuID,partid,zoorid,rol_action)values('" + SqlValue(teaid) + "','" + dr["menuID"].ToString() + "','" + dr["menuParentID"].ToString() + "','" + Zoor_Id + "','" + SqlValue(dr["menuName"].ToString()) + "')");
                          }
                          else
                          {
                              gx_values = " value='false'";
                          }

                      }
                      CreateTree_save_role(int.Parse(dr["menuID"].ToString()), dt, page, teaid);
                  }
              }
          }
          return sqlstr.ToString();
      }
      /// <summary>
      /// Deletes all N25_Role_Manage rows for the RoleID, then runs the insert batch built from the
      /// posted form.
      /// </summary>
      public void save_qx_role(string teaid, Page page)
      {
          db.ExecuteSql("delete from N25_Role_Manage where RoleID='" + SqlValue(teaid) + "';");
          dt = db.DataTable("select * from quanxian ");
          string sql = CreateTree_save_role(0, dt, page, teaid);
          // Script choice follows ExecuteSql's return value as in save_qx. The first script sends
          // the browser to N25_Role.aspx.
          if (!db.ExecuteSql(sql))
          {
              page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('添加成功!!!');window.location.href='N25_Role.aspx';</script>");
          }
          else
          {
              page.ClientScript.RegisterStartupScript(typeof(string), "fds", "<script>alert('添加失败!!!');</script>");
          }
      }
      #endregion
    }
}
