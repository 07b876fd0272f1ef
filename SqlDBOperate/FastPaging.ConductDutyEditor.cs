/*
 * Builds GridView columns for the weekly conduct statistics, and renders and saves a per-class,
 * per-item teacher assignment editor, all driven by the rows of N25_Traditional_Table. Items are
 * grouped by their TabCheck text ("1", "2", "3"), and groups 2 and 3 each end with a sub-total
 * column. The editor writes an HTML table into a Literal whose hidden inputs are named
 * v_{class}_{item}, both 1-based. The save method reads those same names back from the posted
 * form, so both methods rely on the two unordered queries returning classes and items in the same
 * row order. Two static-style helpers build a bracketed class-name list and a WHERE clause for
 * statistics filters.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Mail;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Drawing;
namespace SqlDBOperate
{
    public partial class FastPaging
    {



        /// <summary>
        /// Clears the grid's BoundField and TemplateField columns, then adds term and class, the
        /// TabCheck=1 items, the group 2 items with "StaTotal_1", the group 3 items with
        /// "StaTotal_2", and the fixed week, rank and odd/even-week columns, in that order.
        /// </summary>
        public void TreeViewBindMethod_tongji_show(GridView gv)
        {
            // Walks backwards so RemoveAt never shifts a column that has not been checked yet;
            // fields of any other exact type, subclasses included, stay ahead of the new columns.
            for (int x = (gv.Columns.Count) - 1; x >= 0; x--)
            {
                if ((gv.Columns[x].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField") || (gv.Columns[x].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField"))
                {
                    gv.Columns.RemoveAt(x);
                }

            }
            Color colorblack = Color.Black;
            BoundField nameField = new BoundField();
            nameField.DataField = "k";
            nameField.HeaderText = "学期";
            nameField.Visible = true;
            nameField.SortExpression = "k";
            gv.Columns.Add(nameField);
            BoundField nameField2 = new BoundField();
            nameField2.DataField = "k1";
            nameField2.HeaderText = "班级";
            nameField2.Visible = true;
            // Sorting this column orders by two fields, so whatever handles sorting must accept a
            // comma-separated expression.
            nameField2.SortExpression = "GraSort,ClaSort";
            // With HtmlEncode off, the "k1" value is written into the page as raw markup.
            nameField2.HtmlEncode = false;
            nameField2.HeaderStyle.ForeColor = colorblack;
            gv.Columns.Add(nameField2);
            SqlServer sqlserver = new SqlServer("connStr[N25175_School]");
            DataTable itemtable = sqlserver.DataTable("select * from N25_Traditional_Table ");
            int k = itemtable.Rows.Count;
            // count() always returns one row, so Rows[0] exists even when no item matches; the
            // count is then 0.
            DataTable dataTable = sqlserver.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
            int w = int.Parse(dataTable.Rows[0][0].ToString());

            dataTable = sqlserver.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
            int count = int.Parse(dataTable.Rows[0][0].ToString());


            // x1 and y count the group 2 and group 3 items added so far, and are compared with w
            // and count to place each sub-total.
            int x1 = 0, y = 0;
            for (int i = 0; i < k; i++)
            {
                // TabCheck is compared as text, so only a value whose string form is exactly "1"
                // is taken here.
                if (itemtable.Rows[i]["TabCheck"].ToString() == "1")
                    {
                        TemplateField templar = new TemplateField();
                        // The column name is "Pro" followed by the item's first field, e.g.
                        // "Pro12" for 12; the bound data must hold a field with exactly that name.
                        templar.SortExpression = "Pro" + itemtable.Rows[i].ItemArray[0].ToString();
                        MyTemplate mytemplar = new MyTemplate("Pro" + itemtable.Rows[i].ItemArray[0].ToString());// Pro + TabId
                        // Group 1 headers keep the full name, whereas groups 2 and 3 are cut at
                        // "(".
                        templar.HeaderText = itemtable.Rows[i].ItemArray[1].ToString();
                        templar.ItemTemplate = mytemplar;
                        templar.HeaderStyle.ForeColor = colorblack;
                        gv.Columns.Add(templar);
                    }

            }

           for (int i = 0; i < k; i++)
        {
            if (itemtable.Rows[i]["TabCheck"].ToString() == "2")
            {
                TemplateField templar = new TemplateField();
                templar.SortExpression = "Pro" + itemtable.Rows[i].ItemArray[0].ToString();
                MyTemplate mytemplar = new MyTemplate("Pro" + itemtable.Rows[i].ItemArray[0].ToString());// Pro + TabId
                // Only the text before the first "(" is kept, e.g. "Name(note)" becomes "Name"; a
                // name without "(" stays whole.
                templar.HeaderText = itemtable.Rows[i].ItemArray[1].ToString().Split('(')[0];
                templar.ItemTemplate = mytemplar;
                templar.HeaderStyle.ForeColor = colorblack;
                gv.Columns.Add(templar);
                    x1 = x1 + 1;

                    // The sub-total column follows the w-th group 2 item. With w at 0 it is never
                    // added, and it is also skipped if the table changes between the count query
                    // and the full select.
                    if(x1==w)
                    {
                        BoundField nameField6 = new BoundField();
                        nameField6.DataField = "StaTotal_1";
                        nameField6.HeaderText = "总分1";
                        nameField6.Visible = true;
                        nameField6.HtmlEncode = false;
                        nameField6.SortExpression = "StaTotal_1";
                        nameField6.ItemStyle.ForeColor = colorblack;
                        nameField6.HeaderStyle.ForeColor = colorblack;


                        gv.Columns.Add(nameField6);
                    }
            }

        }
            
            
            
            
            for (int i = 0; i < k; i++)
            {
                if (itemtable.Rows[i]["TabCheck"].ToString() == "3")
                {
                    TemplateField templar = new TemplateField();
                    templar.SortExpression = "Pro" + itemtable.Rows[i].ItemArray[0].ToString();
                    MyTemplate mytemplar = new MyTemplate("Pro" + itemtable.Rows[i].ItemArray[0].ToString());// Pro + TabId
                    templar.HeaderText = itemtable.Rows[i].ItemArray[1].ToString().Split('(')[0];
                    templar.ItemTemplate = mytemplar;
                    templar.HeaderStyle.ForeColor = colorblack;
                    gv.Columns.Add(templar);
                    y = y + 1;

                    // Same placement rule for "StaTotal_2", using the separate TabCheck=3 count.
                    if (y == count)
                    {
                        BoundField nameField7 = new BoundField();
                        nameField7.DataField = "StaTotal_2";
                        nameField7.HeaderText = "总分2";
                        nameField7.Visible = true;
                        nameField7.HtmlEncode = false;
                        nameField7.SortExpression = "StaTotal_2";
                        nameField7.ItemStyle.ForeColor = colorblack;
                        nameField7.HeaderStyle.ForeColor = colorblack;
                        gv.Columns.Add(nameField7);
                    }

                   
                }
            }
           
            // These trailing columns come after all item columns and their sub-totals, whatever
            // the item count.
            BoundField nameField3 = new BoundField();
            nameField3.DataField = "StaTotal";
            nameField3.HeaderText = "本周";
            nameField3.Visible = true;
            nameField3.SortExpression = "StaTotal";
            nameField3.HtmlEncode = false;
            nameField3.HeaderStyle.ForeColor = colorblack;
            gv.Columns.Add(nameField3);

            // "kkk", "doubweekscore" and "rank" are read by MyTemplate by name, so the bound data
            // must supply fields with these names.
            TemplateField templar7 = new TemplateField();
            templar7.SortExpression = "kkk";
            MyTemplate mytemplar7 = new MyTemplate("kkk");
            templar7.HeaderText = "上周";
            templar7.ItemTemplate = mytemplar7;
            templar7.HeaderStyle.ForeColor = colorblack;
            gv.Columns.Add(templar7);
            
            TemplateField templar2 = new TemplateField();
            templar2.SortExpression = "doubweekscore";
            MyTemplate mytemplar2 = new MyTemplate("doubweekscore");
            templar2.HeaderText = "两周";
            templar2.ItemTemplate = mytemplar2;
            templar2.HeaderStyle.ForeColor = colorblack;
            gv.Columns.Add(templar2);

            TemplateField templar3 = new TemplateField();
            templar3.SortExpression = "rank";
            MyTemplate mytemplar3 = new MyTemplate("rank");
            templar3.HeaderText = "排名";
            // Only the rank cells are red; the header stays black like the others.
            templar3.ItemStyle.ForeColor = Color.Red;

            templar3.ItemTemplate = mytemplar3;
            templar3.HeaderStyle.ForeColor = colorblack;
            gv.Columns.Add(templar3);


            BoundField nameField4 = new BoundField();
            nameField4.DataField = "weekstatic";
            nameField4.HeaderText = "单双周";
            nameField4.Visible = true;
            nameField4.SortExpression = "weekstatic";
            gv.Columns.Add(nameField4);
            



        }
        /// <summary>
        /// Returns one "&lt;name&gt; " piece per id, in list order, joining grade and class name in
        /// SQL; e.g. two ids give "&lt;A&gt; &lt;B&gt; ". An empty list returns "".
        /// </summary>
        public string Getclassname(ArrayList classid)
        {
            string strclassname = "";
            for (int i = 0; i < classid.Count; i++)
            {
                // A new SqlServer object and one query are made for every id, so the query count
                // grows with the list length.
                SqlServer sqlserver = new SqlServer("connStr[N25175_School]");
                DataTable t = sqlserver.DataTable("select GraName+ClaName from N25_Basic_Class left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where  ClaId='" + classid[i].ToString().Replace("'", "''") + "'  ");
                // An id with no matching class gives an empty table, and Rows[0] then throws
                // IndexOutOfRangeException.
                strclassname = strclassname + "<" + t.Rows[0].ItemArray[0].ToString() + "> ";


            }
            return strclassname;

        }
        /// <summary>
        /// Combines term (t1), class (t2), date range (t3, t4) and grade (t5) filters into a WHERE
        /// clause, skipping each one whose cleaned value is empty; returns "" when none apply.
        /// </summary>
        public static string N25_Traditional_Stats_dell(string t1, string t2, string t3, string t4, string t5)
        {
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string s = "";
            string e;
            DateTime sdate;
            int key=0;

            FastPaging cm = new FastPaging();

            s = cm.CleanSQL(t1);
            if (s != "")
            {
                strWhere = strWhere + " And StaTerId ='" + s.ToString() + "'";

            }
            s = cm.CleanSQL(t2);
            if (s != "")
            {
                strWhere = strWhere + " And StaClaId ='" + s.ToString() + "'";

            }
            s = cm.CleanSQL(t3);
            e = cm.CleanSQL(t4);
            if ((s != "") && (e != ""))
            {
                // Both values must parse as dates, but the clause uses the cleaned text, not the
                // parsed value; the same out variable is overwritten by the second parse.
                if (DateTime.TryParse(s, out sdate) && (DateTime.TryParse(e, out sdate)))
                {
                    // StaDate is matched against a single "start~end" string, not a range
                    // comparison, so the stored value must have exactly this form.
                    strWhere = strWhere + " And StaDate= '" + s.ToString() + "~" + e.ToString() + "' ";

                }
            }
            s = cm.CleanSQL(t5);
            if (s != "")
            {
                strWhere = strWhere + " And GraId ='" + s.ToString() + "'";

            }
            // Each filter starts with " And", which is 4 characters, so Substring(4) drops the
            // first one; e.g. " And StaTerId ='5'" becomes " Where StaTerId ='5'".
            if (strWhere != "")
                strWhere = " Where" + strWhere.Substring(4);

            return (strWhere);
        }
        /// <summary>
        /// Deletes the term's assignments for every class of the grade selected in banji, then
        /// re-inserts one row per non-empty teacher id posted in each v_{class}_{item} field.
        /// </summary>
        public void N25_Traditional_teamanage_save (DropDownList xueqi, DropDownList banji, Page form)
        
        {

            SqlServer sqlserver = new SqlServer("connStr[N25175_School]");
            StringBuilder strSql = new StringBuilder();
            // The delete runs as its own call before the insert batch is built; classes are chosen
            // by matching GraId to the banji value.
            sqlserver.ExecuteSql("delete from N25_Traditional_TeaManage  where  TbTerId='" + xueqi.SelectedValue.Replace("'", "''") + "'  and Tb_ClaID in(select ClaId from N25_Basic_Class left join N25_Basic_Grade on GraId=ClaGraId where  GraId='" + banji.SelectedValue.Replace("'", "''") + "' )" );
            string tsql = "select * from N25_Traditional_Table  ";
            DataTable dt = sqlserver.DataTable(tsql);
            tsql = "select * from N25_Basic_Class where ClaGraId='" + banji.SelectedValue.Replace("'", "''") + "'";
            DataTable dt1 = sqlserver.DataTable(tsql);
            int j = 0;
            string r = "";
            // i and c are 1-based to match the v_{i}_{c} names the editor writes; i-1 and c-1 map
            // them back to class and item rows.
            for (int i = 1; i <= dt1.Rows.Count; i++)
            {
                for (int c = 1; c <= dt.Rows.Count; c++)
                {
                    try
                    {

                        if (form.Request.Form["v_" + i + "_" + c] != "")
                        {
                            // Several hidden inputs share each v_{i}_{c} name, so the form posts
                            // their values comma-joined; e.g. "12,,15" splits into three pieces
                            // and inserts rows for 12 and 15 only.
                            for (j = 0; j < form.Request.Form["v_" + i + "_" + c].Split(',').Length; j++)
                            {

                                if ((form.Request.Form["v_" + i + "_" + c].Split(',')[j].ToString()) != "")
                                {
                                    // Every insert is appended with a trailing ";" into one batch,
                                    // and TbDate is the server's current date in short-date text.
                                    strSql.Append("insert into N25_Traditional_TeaManage(TbTerId,TbTeaId,Tb_TabId,Tb_ClaID,TbDate)values('" + xueqi.SelectedValue.Replace("'", "''") + "','" + form.Request.Form["v_" + i + "_" + c].Split(',')[j].ToString().Replace("'", "''") + "','" + dt.Rows[c - 1]["TabId"].ToString() + "','" + dt1.Rows[i - 1]["ClaId"].ToString() + "','" + System.DateTime.Now.ToShortDateString() + "') ;");
                                }

                            }
                        }
                        else
                        {

                        }
                    }
                    catch (Exception ce)
                    {
                        // RegisterStartupScript ignores a second registration with the same type
                        // and key, so one alert appears at most however many cells fail.
                        form.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('System Error')</script>");
                    }
                    finally
                    {
                    }
                }

            }


            // All inserts run as one batch; when nothing was posted the batch string is empty.
            bool t = sqlserver.ExecuteSql(strSql.ToString());
            if (!t)
            {

                form.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('数据已保存!!!');Get_Data()</script>");
            }
            else
            {
                form.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('保存失败!!!')</script>");
            }

        }

        /// <summary>
        /// Writes an editable grid into Literal1: one row per class of the grade in banji and one
        /// column per item, each cell listing that class's assigned teachers for the term in xueqi.
        /// </summary>
        public void N25_Traditional_teamanage(Literal Literal1, DropDownList xueqi,DropDownList banji)
        {
            SqlServer sqlserver = new SqlServer("connStr[N25175_School]");
            string html2 = ""; string html = "";
            // Row hover swaps between the CSS classes style2 and style1.
            html2 = "this.className='style2'";
            html = "this.className='style1'";
            string tsql = "select * from N25_Traditional_Table  ";
            DataTable dt = sqlserver.DataTable(tsql);
            string term = xueqi.SelectedValue.Replace("'", "''");
            // Adds kk, k2 and k3 to each class row: the main teacher id, name and department from
            // N25_Teachar_Renke for this term.
            tsql = "select *,(select  distinct RenKeMainTeaId from  N25_Teachar_Renke where RenKeTerId='" + term + "' and RenKeClaId=ClaId ) as kk,(select  distinct teaname from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId  where RenKeTerId='" + term + "' and RenKeClaId=ClaId ) as k2,(select  distinct DepName from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId left join N25_Basic_Department on N25_Basic_Department.DepId=TeaDepId  where RenKeTerId='" + term + "' and RenKeClaId=ClaId ) as k3 from N25_Basic_Class    where ClaGraId='" + banji.SelectedValue.Replace("'", "''") + "'";
            DataTable dt1 = sqlserver.DataTable(tsql);
            #region /=================================生成表格=================================/
            Literal1.Text = "<table  cellpadding='0' cellspacing='0'   border='0'  class='table_border'  align='center'   >";
            Literal1.Text += "<tr ><td style='height:40px;background-color: AliceBlue;width=60px' align='center'>班级</td>";
            // Each item header carries + and - buttons that call Columns_add or Columns_dell with
            // the 1-based item index and the class count.
            for (int c = 1; c <= dt.Rows.Count; c++)
            {
                Literal1.Text += "<td align='center'  style='height:40px;background-color: AliceBlue' >" + HttpUtility.HtmlEncode(dt.Rows[c-1]["TabName"].ToString()) +
                    "<br><input type='button' value='' onclick=Columns_add('" + c + "','" + dt1.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   /><input type='button' value='' onclick=Columns_dell('" + c + "','" + dt1.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/-.png); '   /></td>";

            }
            Literal1.Text += "<td style='height:40px;background-color: AliceBlue;width=60px ' align='center'>班级</td></tr>";
            int j = 0;
            for (int i = 1; i <= dt1.Rows.Count; i++)
            {
                // The class name is HTML-encoded; Row_add and Row_dell get the 1-based class index
                // and the item count.
                Literal1.Text += "<tr onmouseover=" + html2 + "   onMouseOut=" + html + "  ><td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(dt1.Rows[i-1]["ClaName"].ToString()) +
                  " <br><input type='button'value='' onclick=Row_add('" + i + "','" + dt.Rows.Count + "') style='cursor: pointer;width: 17px; height: 17px;  border: 0px; background: url(images/+.png); ' /><input type='button'value='' onclick=Row_dell('" + i + "','" + dt.Rows.Count + "')  style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/-.png); ' /></td>";
                for (int c = 1; c <= dt.Rows.Count; c++)
                {
                    // j restarts for each cell and numbers its entries 1, 2, ...; the final value
                    // is written to the cell's count input.
                    j = 0;
                    // One query runs per cell, so a grade with 10 classes and 8 items makes 80
                    // queries.
                    tsql = "select *,(select TeaName from N25_Teachar_Basic where TeaId=TbTeaId) as teaname,(select DepName from N25_Teachar_Basic  inner join N25_Basic_Department on DepId=TeaDepId  where TeaId=TbTeaId ) as depname from  N25_Traditional_TeaManage  where   Tb_ClaID='" + dt1.Rows[i - 1]["ClaId"].ToString() +
                      "'  and Tb_TabId='" + dt.Rows[c - 1]["TabId"].ToString() + "' and TbTerId='" + term + "'  ";
                    DataTable dt2 = sqlserver.DataTable(tsql);

                    Literal1.Text += "<td align='left'  style='height:60px; width:90px'  valign='middle' >  ";

                    Literal1.Text += " <div id='file_" + i + "_" + c + "' >  ";
                    // Each existing assignment gets a text box showing the teacher name and a
                    // hidden v_{i}_{c} input holding TbTeaId; these hidden inputs are what the
                    // save method reads.
                    if (dt2.Rows.Count > 0)
                    {
                        for (int d = 0; d < dt2.Rows.Count; d++)
                        {
                            j++;
                            Literal1.Text += "<div id='div_" + i + "_" + c + "_" + j + "'><input  style='width:45px;border:0px; overflow:hidden' " +
                            "type='text'name='t_" + i + "_" + c + "' id='t_" + i + "_" + c + "_" + j + "' " +
                            "onclick=ffx('" + i + "','" + c + "','" + j + "') " +
                            " title='\n 教师姓名：" + HttpUtility.HtmlEncode(dt2.Rows[d]["teaname"].ToString().Trim()) +
                            "\n 所在部门：" + HttpUtility.HtmlEncode(dt2.Rows[d]["depname"].ToString().Trim()) +
                            " \n ' value='" + HttpUtility.HtmlEncode(dt2.Rows[d]["teaname"].ToString().Trim())+ "' " +
                            "onkeyup=xmlsend2('" + i + "','" + c + "','" + j + "') AUTOCOMPLETE = 'OFF'" +
                            "  >" +
                            "<input type='button' value=''" +
                            " style='cursor: pointer;width: 14px; height: 14px;  border: 0px; background: url(images/del1.gif); '" +
                            "  onclick=dele('" + i + "','" + c + "','" + j + "') />" +
                            "<input id='v_" + i + "_" + c + "_" + j + "' name='v_" + i + "_" + c + "' type='hidden' " +
                            "value='" + HttpUtility.HtmlEncode(dt2.Rows[d]["TbTeaId"].ToString()) + "' /> </div>";

                        }

                    }
                    else
                    {
                        // An empty cell gets one blank text box and hidden input numbered 1, so j
                        // ends at 1.
                        j++;
                        Literal1.Text += "<input  AUTOCOMPLETE = 'OFF' style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + c + "' id='t_" + i + "_" + c + "_1'" +
                        " onclick=ffx('" + i + "','" + c + "',1)" +
                         "   value='' onkeyup=xmlsend2('" + i + "','" + c + "','" + j + "') " +
                         ">" +
                        "      <input id='v_" + i + "_" + c + "_1' name='v_" + i + "_" + c + "' type='hidden' " +
                         "value='' /> ";
                    }
                    // The count input's name is "v_" plus j, e.g. "v_1", which has no second part
                    // and so never matches the v_{i}_{c} names the save method reads.
                    Literal1.Text += " </div><input id='" + i + "_" + c + "_count' name='v_" + j.ToString() + "' type='hidden' " +
                    "value='" + j + "'  />";

                    // The + button passes class index, item index and current entry count to the
                    // Add script.
                    Literal1.Text += "<input name='xiyaoname' id='" + c + "' value='' style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   type='button' onclick='Add(" + i + "," + c + "," + j + ");' /> ";
                    Literal1.Text += "</td>";
                }
                // The class name is repeated in the last cell so rows can be read from either
                // side.
                Literal1.Text += "<td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(dt1.Rows[i-1]["ClaName"].ToString()) + "</td></tr>";
            }
            Literal1.Text += "</table>";

            #endregion


        }


    }
}
