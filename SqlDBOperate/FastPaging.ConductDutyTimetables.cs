/*
 * Builds two HTML timetable editors for a term (xueqi) and a grade (banji): one row per class, one
 * column per lesson period, and in each cell the teachers already assigned to that class and
 * period. Both methods follow the same steps. They load every period from N25_Traditional_Table
 * and the grade's classes from N25_Basic_Class, then run one assignment query per cell against
 * N25_Traditional_TeaManage and append the markup to a StringBuilder. The first method shows only
 * periods whose TabCheck is 1, 2 or 3, grouped in that order. The second shows every period in
 * table order. Element ids and the arguments passed to client-side handlers carry 1-based class
 * and period indexes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Security;
using System.Data;
using System.Text;

using DB_DLL;
using DB_Model;
using System.Collections.Concurrent;
using System.Security.Cryptography;
namespace SqlDBOperate
{
    public partial class FastPaging
    {
        /// <summary>
        /// 传统课表 
        /// </summary>
        public string  N25_Traditional_teamanage_str_1(string xueqi, string banji) {
            // Every query here goes through this one SqlServer instance. Each caller-supplied or
            // row-derived value is passed through EscapeSqlLiteral before it is spliced into the
            // SQL text.
            SqlServer SQL = new SqlServer("connStr[N25175_School]");
            StringBuilder tbBuilder = new StringBuilder();
            string bb = "";
            string aa = ""; aa = "this.className='style2'"; bb = "this.className='style1'";
            //课程节次
            string sql_box = "select * from N25_Traditional_Table  ";
            // The row order of dt_box fixes the period index used everywhere below. A period's
            // index is its 1-based position in this table, not its position among the columns that
            // are actually shown.
            DataTable dt_box = SQL.DataTable(sql_box);
            //班级
            sql_box = "select *,(select  distinct RenKeMainTeaId from  N25_Teachar_Renke where RenKeTerId='" + EscapeSqlLiteral(xueqi) + "' and RenKeClaId=ClaId ) as kk,(select  distinct teaname from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId  where RenKeTerId='" + EscapeSqlLiteral(xueqi) + "' and RenKeClaId=ClaId ) as k2,(select  distinct DepName from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId left join N25_Basic_Department on N25_Basic_Department.DepId=TeaDepId  where RenKeTerId='" + EscapeSqlLiteral(xueqi) + "' and RenKeClaId=ClaId ) as k3 from N25_Basic_Class    where ClaGraId='" + EscapeSqlLiteral(banji) + "'";
            // Each row of dt_class becomes one table row. Its row count is passed to every
            // column-header button, so those buttons always get the number of classes in the
            // grade.
            DataTable dt_class = SQL.DataTable(sql_box);
            tbBuilder.Append("<table  cellpadding='0' cellspacing='0'   border='0'  class='table_border'  align='center'   >");
            tbBuilder.Append("<tr ><td style='height:40px;background-color: AliceBlue;width=60px' align='center'>班级</td>");
            // The header is built in three passes over the same periods, one per TabCheck value 1,
            // 2 and 3. A period with any other TabCheck value gets no column here and no cells
            // below. For example, TabCheck values [2,1,3,1] produce the column order of periods 2,
            // 4, 1, 3, and each header button still receives the period's original index.
            for (int i = 1; i <= dt_box.Rows.Count; i++)
            {
                if (dt_box.Rows[i - 1]["TabCheck"].ToString() == "1")
                {
                    tbBuilder.Append("<td align='center'  style='height:40px;background-color: AliceBlue' >" + HttpUtility.HtmlEncode(dt_box.Rows[i - 1]["TabName"].ToString()) + "<br><input type='button' value='' onclick=Columns_add('" + i + "','" + dt_class.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   /><input type='button' value='' onclick=Columns_dell('" + i + "','" + dt_class.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/-.png); '   /></td>");
                }
            }
            for (int i = 1; i <= dt_box.Rows.Count; i++)
            {
                if (dt_box.Rows[i - 1]["TabCheck"].ToString() == "2")
                {
                    tbBuilder.Append("<td align='center'  style='height:40px;background-color: AliceBlue' >" + HttpUtility.HtmlEncode(dt_box.Rows[i - 1]["TabName"].ToString()) + "<br><input type='button' value='' onclick=Columns_add('" + i + "','" + dt_class.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   /><input type='button' value='' onclick=Columns_dell('" + i + "','" + dt_class.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/-.png); '   /></td>");
                }
            }
            for (int i = 1; i <= dt_box.Rows.Count; i++)
            {
                if (dt_box.Rows[i - 1]["TabCheck"].ToString() == "3")
                {
                    tbBuilder.Append("<td align='center'  style='height:40px;background-color: AliceBlue' >" + HttpUtility.HtmlEncode(dt_box.Rows[i - 1]["TabName"].ToString()) + "<br><input type='button' value='' onclick=Columns_add('" + i + "','" + dt_class.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   /><input type='button' value='' onclick=Columns_dell('" + i + "','" + dt_class.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/-.png); '   /></td>");
                }
            }
            // The class name is repeated as a last column, so this header row gets a matching
            // closing label.
            tbBuilder.Append("<td style='height:40px;background-color: AliceBlue;width=60px ' align='center'>班级</td></tr>");
            // s counts the teacher entries in the current cell. It is reset at the start of every
            // cell and ends up as that cell's entry count, used by the hidden count field and the
            // Add button.
            int s = 0;

            // The Row_add and Row_dell buttons receive dt_box.Rows.Count, which is the total
            // number of periods, including any whose TabCheck is not 1, 2 or 3.
            for (int i = 1; i <= dt_class.Rows.Count; i++)
            {
                tbBuilder.Append("<tr onmouseover=" + aa + "   onMouseOut=" + bb + "  ><td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(dt_class.Rows[i - 1]["ClaName"].ToString()) + " <br><input type='button'value='' onclick=Row_add('" + i + "','" + dt_box.Rows.Count + "') style='cursor: pointer;width: 17px; height: 17px;  border: 0px; background: url(images/+.png); ' /><input type='button'value='' onclick=Row_dell('" + i + "','" + dt_box.Rows.Count + "')  style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/-.png); ' /></td>");

                // The body repeats the header's three TabCheck passes in the same order, so every
                // cell lines up under its header column. j keeps the period's original dt_box
                // index, so a cell id such as file_3_2 names class 3 and period row 2, wherever
                // that column appears.
                for (int j = 1; j <= dt_box.Rows.Count; j++)
                {
                    if (dt_box.Rows[j-1]["TabCheck"].ToString() == "1")
                    {
                        s = 0;
                        // This query runs once per shown cell. A grade of 30 classes with 8 shown
                        // periods costs 240 round trips, plus the two initial queries. The teacher
                        // name and department are pulled in by correlated subqueries on TbTeaId.
                        sql_box = "select *,(select TeaName from N25_Teachar_Basic where TeaId=TbTeaId) as teaname,(select DepName from N25_Teachar_Basic  inner join N25_Basic_Department on DepId=TeaDepId  where TeaId=TbTeaId ) as depname from  N25_Traditional_TeaManage  where   Tb_ClaID='" + EscapeSqlLiteral(dt_class.Rows[i - 1]["ClaId"].ToString()) + "'  and Tb_TabId='" + EscapeSqlLiteral(dt_box.Rows[j - 1]["TabId"].ToString()) + "' and TbTerId='" + EscapeSqlLiteral(xueqi) + "'  ";
                        System.Data.DataTable dt_box1 = SQL.DataTable(sql_box);

                        // Each cell wraps its entries in a div with id file_i_j so client script
                        // can locate that cell's entries by class and period index.
                        tbBuilder.Append("<td align='left'  style='height:60px; width:90px'  valign='middle' >  ");
                        tbBuilder.Append(" <div id='file_" + i + "_" + j + "' >  ");
                        if (dt_box1.Rows.Count > 0)
                        {
                            // Each assignment row becomes one entry numbered s = 1, 2, and so on.
                            // It has a visible name box, a delete button, and a hidden v_i_j_s
                            // field holding TbTeaId. All boxes in a cell share the names t_i_j and
                            // v_i_j, so they post together as one group per cell.
                            for (int k = 0; k < dt_box1.Rows.Count; k++)
                            {
                                s++;
                                // The teacher name and department are trimmed, then HTML-encoded
                                // before being placed in the title tooltip and the value
                                // attribute.
                                tbBuilder.Append("<div id='div_" + i + "_" + j + "_" + s + "'><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_" + s + "' onclick=ffx('" + i + "','" + j + "','" + s + "')  title='\n 教师姓名：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "\n 所在部门：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["depname"].ToString().Trim()) + " \n ' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') AUTOCOMPLETE = 'OFF'  ><input type='button' value='' style='cursor: pointer;width: 14px; height: 14px;  border: 0px; background: url(images/del1.gif); '  onclick=dele('" + i + "','" + j + "','" + s + "') /><input id='v_" + i + "_" + j + "_" + s + "' name='v_" + i + "_" + j + "' type='hidden' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["TbTeaId"].ToString()) + "' /> </div>");


                            }
                        }
                        else
                        {
                            // With no assignment, the cell still gets one blank entry. Its ids are
                            // fixed to the suffix _1, and s becomes 1 so the count field reports
                            // one entry.
                            s++;
                            tbBuilder.Append("<input  AUTOCOMPLETE = " + "'OFF'" + " style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_1' onclick=ffx('" + i + "','" + j + "',1)   value='' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') >      <input id='v_" + i + "_" + j + "_1' name='v_" + i + "_" + j + "' type='hidden' value='' /> ");
                        }
                        // The hidden field with id i_j_count stores how many entries the cell was
                        // rendered with, which is at least 1 even when nothing is assigned.
                        tbBuilder.Append(" </div><input id='" + i + "_" + j + "_count' name='v_" + s.ToString() + "' type='hidden' value='" + s + "'  />");
                        // The Add button receives the class index, the period index and the
                        // rendered entry count for this cell.
                        tbBuilder.Append("<input name='xiyaoname' id='" + j + "' value='' style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   type='button' onclick='Add(" + i + "," + j + "," + s + ");' /> ");

                        tbBuilder.Append("</td>");



                    }

                }
                // This is the second pass, for periods with TabCheck 2. Its cell markup is the
                // same as in the first pass.
                for (int j = 1; j <= dt_box.Rows.Count; j++)
                {
                    if (dt_box.Rows[j - 1]["TabCheck"].ToString() == "2")
                    {
                        s = 0;
                        // This is the same per-cell assignment query as in the first pass,
                        // filtered by class, period and term.
                        sql_box = "select *,(select TeaName from N25_Teachar_Basic where TeaId=TbTeaId) as teaname,(select DepName from N25_Teachar_Basic  inner join N25_Basic_Department on DepId=TeaDepId  where TeaId=TbTeaId ) as depname from  N25_Traditional_TeaManage  where   Tb_ClaID='" + EscapeSqlLiteral(dt_class.Rows[i - 1]["ClaId"].ToString()) + "'  and Tb_TabId='" + EscapeSqlLiteral(dt_box.Rows[j - 1]["TabId"].ToString()) + "' and TbTerId='" + EscapeSqlLiteral(xueqi) + "'  ";
                        System.Data.DataTable dt_box1 = SQL.DataTable(sql_box);

                        tbBuilder.Append("<td align='left'  style='height:60px; width:90px'  valign='middle' >  ");
                        tbBuilder.Append(" <div id='file_" + i + "_" + j + "' >  ");
                        if (dt_box1.Rows.Count > 0)
                        {
                            for (int k = 0; k < dt_box1.Rows.Count; k++)
                            {
                                s++;
                                tbBuilder.Append("<div id='div_" + i + "_" + j + "_" + s + "'><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_" + s + "' onclick=ffx('" + i + "','" + j + "','" + s + "')  title='\n 教师姓名：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "\n 所在部门：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["depname"].ToString().Trim()) + " \n ' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') AUTOCOMPLETE = 'OFF'  ><input type='button' value='' style='cursor: pointer;width: 14px; height: 14px;  border: 0px; background: url(images/del1.gif); '  onclick=dele('" + i + "','" + j + "','" + s + "') /><input id='v_" + i + "_" + j + "_" + s + "' name='v_" + i + "_" + j + "' type='hidden' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["TbTeaId"].ToString()) + "' /> </div>");


                            }
                        }
                        else
                        {
                            s++;
                            tbBuilder.Append("<input  AUTOCOMPLETE = " + "'OFF'" + " style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_1' onclick=ffx('" + i + "','" + j + "',1)   value='' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') >      <input id='v_" + i + "_" + j + "_1' name='v_" + i + "_" + j + "' type='hidden' value='' /> ");
                        }
                        // As in the first pass, the count field and the Add button both take s
                        // after the entry loop has finished.
                        tbBuilder.Append(" </div><input id='" + i + "_" + j + "_count' name='v_" + s.ToString() + "' type='hidden' value='" + s + "'  />");
                        tbBuilder.Append("<input name='xiyaoname' id='" + j + "' value='' style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   type='button' onclick='Add(" + i + "," + j + "," + s + ");' /> ");
                        tbBuilder.Append("</td>");
                    }
                }
                // This is the third pass, for periods with TabCheck 3, and the last group of
                // columns before the closing class-name cell.
                for (int j = 1; j <= dt_box.Rows.Count; j++)
                {
                    if (dt_box.Rows[j - 1]["TabCheck"].ToString() == "3")
                    {
                        s = 0;
                        // Same per-cell query; the cells in this pass add the last share of round
                        // trips.
                        sql_box = "select *,(select TeaName from N25_Teachar_Basic where TeaId=TbTeaId) as teaname,(select DepName from N25_Teachar_Basic  inner join N25_Basic_Department on DepId=TeaDepId  where TeaId=TbTeaId ) as depname from  N25_Traditional_TeaManage  where   Tb_ClaID='" + EscapeSqlLiteral(dt_class.Rows[i - 1]["ClaId"].ToString()) + "'  and Tb_TabId='" + EscapeSqlLiteral(dt_box.Rows[j - 1]["TabId"].ToString()) + "' and TbTerId='" + EscapeSqlLiteral(xueqi) + "'  ";
                        System.Data.DataTable dt_box1 = SQL.DataTable(sql_box);

                        tbBuilder.Append("<td align='left'  style='height:60px; width:90px'  valign='middle' >  ");
                        tbBuilder.Append(" <div id='file_" + i + "_" + j + "' >  ");
                        if (dt_box1.Rows.Count > 0)
                        {
                            for (int k = 0; k < dt_box1.Rows.Count; k++)
                            {
                                s++;
                                tbBuilder.Append("<div id='div_" + i + "_" + j + "_" + s + "'><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_" + s + "' onclick=ffx('" + i + "','" + j + "','" + s + "')  title='\n 教师姓名：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "\n 所在部门：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["depname"].ToString().Trim()) + " \n ' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') AUTOCOMPLETE = 'OFF'  ><input type='button' value='' style='cursor: pointer;width: 14px; height: 14px;  border: 0px; background: url(images/del1.gif); '  onclick=dele('" + i + "','" + j + "','" + s + "') /><input id='v_" + i + "_" + j + "_" + s + "' name='v_" + i + "_" + j + "' type='hidden' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["TbTeaId"].ToString()) + "' /> </div>");


                            }
                        }
                        else
                        {
                            s++;
                            // For an empty cell, the blank entry again uses the fixed suffix _1,
                            // matching the s value of 1.
                            tbBuilder.Append("<input  AUTOCOMPLETE = " + "'OFF'" + " style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_1' onclick=ffx('" + i + "','" + j + "',1)   value='' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') >      <input id='v_" + i + "_" + j + "_1' name='v_" + i + "_" + j + "' type='hidden' value='' /> ");
                        }
                        tbBuilder.Append(" </div><input id='" + i + "_" + j + "_count' name='v_" + s.ToString() + "' type='hidden' value='" + s + "'  />");
                        tbBuilder.Append("<input name='xiyaoname' id='" + j + "' value='' style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   type='button' onclick='Add(" + i + "," + j + "," + s + ");' /> ");
                        tbBuilder.Append("</td>");
                    }
                }
                // The closing class-name cell has no buttons, unlike the leading one.
                tbBuilder.Append("<td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(dt_class.Rows[i - 1]["ClaName"].ToString()) + "</td></tr>");
            }
            tbBuilder.Append("</table>");
            // An empty class list still yields a table with only the header row. If
            // N25_Traditional_Table is empty, the header has only the two class-name cells.
            return tbBuilder.ToString();
        }


        /// <summary>
        /// 选课课表
        /// </summary>
        public string N25_Traditional_teamanage_str_2(string xueqi,string banji)
        {
            // This version uses the same connection and queries as the first method but does not
            // group periods by TabCheck.
            SqlServer SQL = new SqlServer("connStr[N25175_School]");
            StringBuilder tbBuilder = new StringBuilder();
            string bb = ""; 
            string aa = ""; aa = "this.className='style2'"; bb = "this.className='style1'"; 
            //课程节次
            string sql_box = "select * from N25_Traditional_Table  ";
            // The period order from this table is the column order as shown, so here an index j is
            // also the column's position.
            DataTable dt_box = SQL.DataTable(sql_box);
            //班级
			sql_box="select *,(select  distinct RenKeMainTeaId from  N25_Teachar_Renke where RenKeTerId='"+EscapeSqlLiteral(xueqi)+"' and RenKeClaId=ClaId ) as kk,(select  distinct teaname from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId  where RenKeTerId='" + EscapeSqlLiteral(xueqi) + "' and RenKeClaId=ClaId ) as k2,(select  distinct DepName from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId left join N25_Basic_Department on N25_Basic_Department.DepId=TeaDepId  where RenKeTerId='" + EscapeSqlLiteral(xueqi) + "' and RenKeClaId=ClaId ) as k3 from N25_Basic_Class    where ClaGraId='"+EscapeSqlLiteral(banji)+"'";
            // These are the same class rows as in the first method. The row count again goes to
            // every column-header button.
            DataTable dt_class = SQL.DataTable(sql_box);
            tbBuilder.Append("<table  cellpadding='0' cellspacing='0'   border='0'  class='table_border'  align='center'   >");
			tbBuilder.Append("<tr ><td style='height:40px;background-color: AliceBlue;width=60px' align='center'>班级</td>");
			// Every period gets a header column, whatever its TabCheck value.
			for (int i=1;i<=dt_box.Rows.Count;i++)
			{
			tbBuilder.Append("<td align='center'  style='height:40px;background-color: AliceBlue' >" + HttpUtility.HtmlEncode(dt_box.Rows[i - 1]["TabName"].ToString()) + "<br><input type='button' value='' onclick=Columns_add('"+i+"','"+dt_class.Rows.Count+"') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   /><input type='button' value='' onclick=Columns_dell('" + i + "','" + dt_class.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/-.png); '   /></td>");	
			}
			tbBuilder.Append("<td style='height:40px;background-color: AliceBlue;width=60px ' align='center'>班级</td></tr>");
			
			// s holds the per-cell entry count and is reset at the top of each cell.
			int s=0;
			
            // Row buttons receive the total period count, which here equals the number of columns
            // shown.
            for (int i=1;i<=dt_class.Rows.Count;i++)
            {
			tbBuilder.Append("<tr onmouseover=" + aa + "   onMouseOut=" + bb + "  ><td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(dt_class.Rows[i - 1]["ClaName"].ToString()) + " <br><input type='button'value='' onclick=Row_add('" + i + "','" + dt_box.Rows.Count + "') style='cursor: pointer;width: 17px; height: 17px;  border: 0px; background: url(images/+.png); ' /><input type='button'value='' onclick=Row_dell('" + i + "','" + dt_box.Rows.Count + "')  style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/-.png); ' /></td>");
			
                    // A single pass covers all periods, so every row has exactly dt_box.Rows.Count
                    // data cells between the two class-name cells.
                    for (int j=1;j<=dt_box.Rows.Count;j++)
                    {
                        s=0;
                         // One assignment query per cell, so the number of round trips is the
                         // class count times the period count.
                         sql_box = "select *,(select TeaName from N25_Teachar_Basic where TeaId=TbTeaId) as teaname,(select DepName from N25_Teachar_Basic  inner join N25_Basic_Department on DepId=TeaDepId  where TeaId=TbTeaId ) as depname from  N25_Traditional_TeaManage  where   Tb_ClaID='" +EscapeSqlLiteral(dt_class.Rows[i-1]["ClaId"].ToString())+ "'  and Tb_TabId='" + EscapeSqlLiteral(dt_box.Rows[j-1]["TabId"].ToString()) + "' and TbTerId='"+EscapeSqlLiteral(xueqi)+"'  ";
                        System.Data.DataTable dt_box1 = SQL.DataTable(sql_box);
						
						tbBuilder.Append("<td align='left'  style='height:60px; width:90px'  valign='middle' >  ");
						tbBuilder.Append(" <div id='file_"+i+"_"+j+"' >  ");
						// Assigned teachers are rendered as entries 1 to n, using the same element
						// ids and names as in the first method.
						if(dt_box1.Rows.Count>0)
						{
							for(int k=0;k<dt_box1.Rows.Count;k++)
							{
							  s++;
						       	// The hidden v_i_j_s field carries TbTeaId, while the visible box
						       	// shows the HTML-encoded teacher name.
						       	tbBuilder.Append("<div id='div_" + i + "_" + j + "_" + s + "'><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_" + s + "' onclick=ffx('" + i + "','" + j + "','" + s + "')  title='\n 教师姓名：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "\n 所在部门：" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["depname"].ToString().Trim()) + " \n ' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["teaname"].ToString().Trim()) + "' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') AUTOCOMPLETE = 'OFF'  ><input type='button' value='' style='cursor: pointer;width: 14px; height: 14px;  border: 0px; background: url(images/del1.gif); '  onclick=dele('" + i + "','" + j + "','" + s + "') /><input id='v_" + i + "_" + j + "_" + s + "' name='v_" + i + "_" + j + "' type='hidden' value='" + HttpUtility.HtmlEncode(dt_box1.Rows[k]["TbTeaId"].ToString()) + "' /> </div>");	
						
						
							}
						}
						else
						{
						   // The fallback blank entry uses the fixed suffix _1, and the count
						   // field reports 1 for an empty cell.
						   s++;
						   tbBuilder.Append("<input  AUTOCOMPLETE = "+"'OFF'"+" style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + i + "_" + j + "' id='t_" + i + "_" + j + "_1' onclick=ffx('" + i + "','" + j + "',1)   value='' onkeyup=xmlsend2('" + i + "','" + j + "','" + s + "') >      <input id='v_" + i + "_" + j + "_1' name='v_" + i + "_" + j + "' type='hidden' value='' /> ");
						}
						// The count field and the Add button below use the final s for this cell.
						tbBuilder.Append(" </div><input id='" + i + "_" + j + "_count' name='v_" + s.ToString() + "' type='hidden' value='" + s + "'  />");
						tbBuilder.Append("<input name='xiyaoname' id='" + j + "' value='' style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   type='button' onclick='Add(" + i + "," + j + "," + s + ");' /> ");

						tbBuilder.Append("</td>");
					
						
                    }
			// The closing class-name cell is added after the cells for all periods.
			tbBuilder.Append("<td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(dt_class.Rows[i - 1]["ClaName"].ToString()) + "</td></tr>");
            }		
			tbBuilder.Append("</table>");
            // The whole grid is returned as one HTML string.
            return tbBuilder.ToString();
        }
		
		
	}
}
