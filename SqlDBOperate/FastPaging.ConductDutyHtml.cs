/*
 * Builds an HTML grid for assigning teachers, with one row per class of the selected grade and one
 * column per row of N25_Traditional_Table. The column list is read once and the class list is read
 * once. Each class × column cell then runs its own query for the teachers saved for that class,
 * column and term. Every cell's controls get ids and arguments built from the 1-based row index,
 * column index and teacher position, so page script functions such as Columns_add, Row_add, ffx,
 * xmlsend2, dele and Add can find them. All markup collects in one StringBuilder, which is
 * returned as a string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
namespace SqlDBOperate
{
    public partial class FastPaging
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Uses the selected values of both lists as the term and the grade. The method runs two
        /// queries, plus one query per cell, so 5 classes and 4 columns make 22 queries.
        /// </summary>
        public string N25_Traditional_teamanage_str(DropDownList xueqi, DropDownList banji)
        {
            SqlServer sqlServer = new SqlServer("connStr[N25175_School]");
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            string strFont = "";
            string strBackground = "";
            // On mouseover the row gets class style2, and on mouseout it gets style1.
            strBackground = "this.className='style2'";
            strFont = "this.className='style1'";

            string termId = SqlLiteral(xueqi.SelectedValue);
            string gradeId = SqlLiteral(banji.SelectedValue);

            // The query has no ORDER BY, so the columns appear in whatever order the database
            // returns the rows.
            string sql = "select * from N25_Traditional_Table  ";
            DataTable tabledt = sqlServer.DataTable(sql);
            // For each class in the grade, scalar subqueries add the term's main teacher id (kk),
            // that teacher's name (k2) and department (k3).
            sql = "select *,(select  distinct RenKeMainTeaId from  N25_Teachar_Renke where RenKeTerId='" + termId + "' and RenKeClaId=ClaId ) as kk,(select  distinct teaname from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId  where RenKeTerId='" + termId + "' and RenKeClaId=ClaId ) as k2,(select  distinct DepName from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId left join N25_Basic_Department on N25_Basic_Department.DepId=TeaDepId  where RenKeTerId='" + termId + "' and RenKeClaId=ClaId ) as k3 from N25_Basic_Class    where ClaGraId='" + gradeId + "'";

            DataTable classdt = sqlServer.DataTable(sql);
            stringBuilder.Append("<table  cellpadding='0' cellspacing='0'   border='0'  class='table_border'  align='center'   >");

            stringBuilder.Append("<tr ><td style='height:40px;background-color: AliceBlue;width=60px' align='center'>班级</td>");
            // The loop starts at 1 so that ids and script arguments are 1-based. With 3 classes,
            // the second column's buttons call Columns_add('2','3') and Columns_dell('2','3').
            for (int i = 1; i <= tabledt.Rows.Count; i++)
            {
                stringBuilder.Append("<td align='center'  style='height:40px;background-color: AliceBlue' >" + HttpUtility.HtmlEncode(tabledt.Rows[i - 1]["TabName"].ToString()) + "<br><input type='button' value='' onclick=Columns_add('" + i + "','" + classdt.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   /><input type='button' value='' onclick=Columns_dell('" + i + "','" + classdt.Rows.Count + "') style='cursor: pointer;  width: 17px; height: 17px;  border: 0px; background: url(images/-.png); '   />" + "</td>");
            }
            stringBuilder.Append("<td style='height:40px;background-color: AliceBlue;width=60px ' align='center'>班级</td></tr>");
            int count = 0;
            //遍历班级行数
            for (int ii = 1; ii <= classdt.Rows.Count; ii++)
            {

                // Row buttons pass the class row index and the column count. For example, with 4
                // columns the first row calls Row_add('1','4').
                stringBuilder.Append("<tr onmouseover=" + strBackground + "   onMouseOut=" + strFont + "  ><td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(classdt.Rows[ii - 1]["ClaName"].ToString()) + " <br><input type='button'value='' onclick=Row_add('" + ii + "','" + tabledt.Rows.Count + "') style='cursor: pointer;width: 17px; height: 17px;  border: 0px; background: url(images/+.png); ' /><input type='button'value='' onclick=Row_dell('" + ii + "','" + tabledt.Rows.Count + "')  style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/-.png); ' /></td>");
                //遍历教研室的列


                for (int i = 1; i <= tabledt.Rows.Count; i++)
                {
                   
                    
                    // Resets for every cell, so the teacher inputs in each cell are numbered from
                    // 1.
                    count = 0;//教师个数
                    //找到跟班级，教研室对应的老师

                    DataTable userdt = sqlServer.DataTable("select *,(select TeaName from N25_Teachar_Basic where TeaId=TbTeaId) as teaname,(select DepName from N25_Teachar_Basic  inner join N25_Basic_Department on DepId=TeaDepId  where TeaId=TbTeaId ) as depname from  N25_Traditional_TeaManage  where   Tb_ClaID='" + SqlLiteral(classdt.Rows[ii - 1]["ClaId"].ToString()) + "'  and Tb_TabId='" + SqlLiteral(tabledt.Rows[i - 1]["TabId"].ToString()) + "' and TbTerId='" + termId + "'  ");
                    stringBuilder.Append("<td align='left'  style='height:60px; width:90px'  valign='middle' >  ");

                    // Wraps the cell's inputs in a div such as file_2_3, for the second class and
                    // third column.
                    stringBuilder.Append(" <div id='file_" + ii + "_" + i + "' >  ");
                    if (userdt.Rows.Count > 0)
                    {
                        //遍历老师
                        
                        for (int iii = 0; iii < userdt.Rows.Count; iii++)
                        {
                            count++;
                            // Each teacher gets a div_r_c_n block. The block holds a text box with
                            // the name and a name/department tooltip, a delete button and a hidden
                            // v_ field that carries TbTeaId. All text boxes in a cell share the
                            // name t_r_c, and all hidden fields share v_r_c.
                            stringBuilder.Append("<div id='div_" + ii + "_" + i + "_" + count + "'><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + ii + "_" + i + "' id='t_" + ii + "_" + i + "_" + count + "' onclick=ffx('" + ii + "','" + i + "','" + count + "')  title='\n 教师姓名：" + HttpUtility.HtmlEncode(userdt.Rows[iii]["teaname"].ToString().Trim()) + "\n 所在部门：" + HttpUtility.HtmlEncode(userdt.Rows[iii]["depname"].ToString().Trim()) + " \n "
                                + "' value='" + HttpUtility.HtmlEncode(userdt.Rows[iii]["teaname"].ToString().Trim()) + "' onkeyup=xmlsend2('" + ii + "','" + i + "','" + count + "') AUTOCOMPLETE = 'OFF'  >"
                                + "<input type='button' value='' style='cursor: pointer;width: 14px; height: 14px;  border: 0px; background: url(images/del1.gif); '  onclick=dele('" + ii + "','" + i + "','" + count + "') /><input id='v_" + ii + "_" + i + "_" + count + "' name='v_" + ii + "_" + i + "' type='hidden' value='" + HttpUtility.HtmlEncode(userdt.Rows[iii]["TbTeaId"].ToString()) + "' /> </div>");
                        }
                    }
                    else
                    {
                        // An empty cell still gets one blank input numbered 1, so count ends at 1.
                        // This input has no div_ wrapper around it.
                        count++;
                        //没有老师，显示一个
                        stringBuilder.Append("<input  AUTOCOMPLETE = 'OFF' style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + ii + "_" + i + "' id='t_" + ii + "_" + i + "_1' onclick=ffx('" + ii + "','" + i + "',1)   value='' onkeyup=xmlsend2('" + ii + "','" + i + "','" + count + "') >      <input id='v_" + ii + "_" + i + "_1' name='v_" + ii + "_" + i + "' type='hidden' value='' /> ");

                    }
                    // The hidden field r_c_count holds the number of inputs in the cell, and Add
                    // receives the same number. For example, a cell with two teachers in row 1,
                    // column 3 gets id 1_3_count with value 2 and calls Add(1,3,2).
                    stringBuilder.Append(" </div>" + "<input id='" + ii + "_" + i + "_count' name='v_" + count.ToString() + "' type='hidden' value='" + count + "'  />" + "<input name='xiyaoname' id='" + i + "' value='' style='cursor: pointer; width: 17px; height: 17px;  border: 0px; background: url(images/+.png); '   type='button' onclick='Add(" + ii + "," + i + "," + count + ");' /> ");

                    stringBuilder.Append("</td>");



                }
                // Repeats the class name at the end of the row, matching the 班级 header cell on
                // both sides.
                stringBuilder.Append("<td style='width:60px' align='center' >" + HttpUtility.HtmlEncode(classdt.Rows[ii - 1]["ClaName"].ToString()) + "</td></tr>");
            }

            stringBuilder.Append("</table>");

            return stringBuilder.ToString();


        }


    }
}
