/*
 * Builds the school site's navigation, search filters and list controls from the N25_* tables
 * through the shared db helper. Display_Class_gread finds the current page's Accordion1 control,
 * reads the current term with GetTerId, and adds one pane per grade with a clickable entry per
 * class; the type code decides which classes appear. The static GetSqlString_* methods turn
 * optional search values into a " Where ..." fragment for a caller's query. The dlist_* methods
 * clear a list control and refill it from a lookup query. MergeRows and GroupRows merge repeated
 * GridView cells, so they only take effect once the grid already holds its rows.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging; 
using SqlDBOperate;
using System.Security.Cryptography;
using AjaxControlToolkit;

namespace SqlDBOperate
{
    public partial class N25_School
    {
        /// <summary>
        /// Must run inside a request whose handler is a Page holding a control with ID Accordion1;
        /// otherwise pg1 or Accordion1 is null and the first use of it throws. The grade rows
        /// always come from GraId = gread. For type "" and "5", a pane lists every class of that
        /// grade. For "4", it lists the classes in N25_Student_Change for the student linked to
        /// parent userid in the current term. For "3" it uses RenKeTeaId = userid, for "2"
        /// RenKeMainTeaId = userid, and for "1" ChaStuId = userid. Any other type adds no panes.
        /// </summary>
        public void Display_Class_gread(String type, string userid, string gread)
        {


            Page pg1 = System.Web.HttpContext.Current.Handler as Page;
            AjaxControlToolkit.Accordion Accordion1;
            Accordion1 = (AjaxControlToolkit.Accordion)pg1.FindControl("Accordion1");
            string xueqi = "";

            // The current term id; only the queries for types 4, 3, 2 and 1 filter on it.
            xueqi = GetTerId();
            // Quoting happens once, before any concatenation, so "O'Neil" becomes "O''Neil" inside
            // the literal. Quoting the value again later would double the quote a second time.
            gread = QuoteSqlValue(gread);
            userid = QuoteSqlValue(userid);

            // An empty type follows the same path as type "5", listing every class of the grade.
            if (type == "")
            {
                string sql1 = "select * from N25_Basic_Grade where GraId='" + gread + "' ";
                DataTable dt1 = db.DataTable(sql1);
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        AjaxControlToolkit.AccordionPane paneTM = new AjaxControlToolkit.AccordionPane();
                        Label lblHeaderTM = new Label();
                        // The wrapper div goes out as markup, while the grade name is decoded and
                        // then encoded. A stored "&amp;" therefore shows as "&" instead of the
                        // literal text "&amp;", and a stored "<" shows as text, not markup.
                        string g = pg1.Server.HtmlDecode("<div style='text-align:center' class=''>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr1["GraName"]))) + "</div>";
                        lblHeaderTM.Text = g;
                        paneTM.HeaderContainer.Controls.Add(lblHeaderTM);

                        // GraId is parsed as an int, so the class query can embed it without
                        // quotes; a non-numeric GraId would throw FormatException here.
                        int gid = int.Parse(dr1["GraId"].ToString());
                        string sql = string.Format("select * from N25_Basic_Class where ClaGraId={0}", gid);
                        DataTable dt = db.DataTable(sql);
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                int claid = Convert.ToInt32(dr["ClaId"]);
                                HyperLink linkTM2 = new HyperLink();
                                // The HyperLink has no NavigateUrl, so the click comes only from
                                // the div's onclick, which passes the class id to the client-side
                                // function ffxx. For example, ClaId 12 renders onclick=ffxx(12).
                                string xxname = pg1.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr["ClaName"]))) + "</div>";
                                linkTM2.Text = xxname;
                                paneTM.ContentContainer.Controls.Add(linkTM2);


                            }
                            // The CSS classes are set and the pane is added only when the grade
                            // has at least one class, so a grade with no classes produces no pane
                            // at all.
                            paneTM.HeaderCssClass = "accToggler";
                            paneTM.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(paneTM);
                        }
                    }
                }
            }

            //管理员
            if (type == "5")
            {
                // Identical to the empty-type branch: every class of the grade, without a term
                // filter.
                string sql1 = "select * from N25_Basic_Grade where GraId='" + gread + "' ";
                DataTable dt1 = db.DataTable(sql1);
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        AjaxControlToolkit.AccordionPane paneTM = new AjaxControlToolkit.AccordionPane();
                        Label lblHeaderTM = new Label();
                        string g = pg1.Server.HtmlDecode("<div style='text-align:center' class=''>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr1["GraName"]))) + "</div>";
                        lblHeaderTM.Text = g;
                        paneTM.HeaderContainer.Controls.Add(lblHeaderTM);

                        int gid = int.Parse(dr1["GraId"].ToString());
                        string sql = string.Format("select * from N25_Basic_Class where ClaGraId={0}", gid);

                        DataTable dt = db.DataTable(sql);
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                int claid = Convert.ToInt32(dr["ClaId"]);
                                HyperLink linkTM2 = new HyperLink();

                                string xxname = pg1.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr["ClaName"]))) + "</div>";
                                linkTM2.Text = xxname;
                                paneTM.ContentContainer.Controls.Add(linkTM2);

                            }
                            paneTM.HeaderCssClass = "accToggler";
                            paneTM.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(paneTM);
                        }
                    }
                }
            }

            //家长分配班级
            if (type == "4")
            {

                // The grade lookup only supplies the pane header; the class list below is filtered
                // on gread directly.
                string sql1 = "select * from N25_Basic_Grade where GraId='" + gread + "' ";
                DataTable dt1 = db.DataTable(sql1);
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        AjaxControlToolkit.AccordionPane paneTM = new AjaxControlToolkit.AccordionPane();
                        Label lblHeaderTM = new Label();
                        string g = pg1.Server.HtmlDecode("<div style='text-align:center' class=''>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr1["GraName"]))) + "</div>";
                        lblHeaderTM.Text = g;
                        paneTM.HeaderContainer.Controls.Add(lblHeaderTM);

                        int gid = int.Parse(dr1["GraId"].ToString());
                        // The inner query takes the first ParStuId row for this parent (top 1 with
                        // no ORDER BY). It then collects the distinct classes that student has
                        // change records for, in term xueqi and grade gread. The outer select
                        // returns those classes joined with their grade.
                        string sql = "select * from N25_Basic_Class " +
                                    "inner join N25_Basic_Grade on GraId=ClaGraId " +
                                    " where ClaId in(select distinct ClaId from N25_Student_Change " +
                                    "inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId=(select top 1 ParStuId from  N25_Student_Parents where ParId='" + userid + "') and ChaTerId='" + xueqi + "' and GraId='"+gread+"' )  ";

                        DataTable dt = db.DataTable(sql);
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                int claid = Convert.ToInt32(dr["ClaId"]);
                                HyperLink linkTM2 = new HyperLink();

                                // The markup is the same as in the other branches; only the
                                // attribute order differs.
                                string xxname = pg1.Server.HtmlDecode("<div style='text-align:center' class='accordionContent' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr["ClaName"]))) + "</div>";
                                linkTM2.Text = xxname;
                                paneTM.ContentContainer.Controls.Add(linkTM2);

                            }
                            paneTM.HeaderCssClass = "accToggler";
                            paneTM.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(paneTM);
                        }
                    }
                }
            }



            //老师分配班级
            if (type == "3")
            {

                string sql1 = "select * from N25_Basic_Grade where GraId='" + gread + "' ";
                DataTable dt1 = db.DataTable(sql1);
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        AjaxControlToolkit.AccordionPane paneTM = new AjaxControlToolkit.AccordionPane();
                        Label lblHeaderTM = new Label();
                        string g = pg1.Server.HtmlDecode("<div style='text-align:center' class=''>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr1["GraName"]))) + "</div>";
                        lblHeaderTM.Text = g;
                        paneTM.HeaderContainer.Controls.Add(lblHeaderTM);

                        int gid = int.Parse(dr1["GraId"].ToString());
                        // Restricts the classes to those where this user appears as RenKeTeaId in
                        // N25_Teachar_Renke for the current term and the given grade.
                        string sql = "select * from N25_Basic_Class inner join N25_Basic_Grade on GraId=ClaGraId where   ClaId in(select distinct ClaId from N25_Teachar_Renke " +
                                "inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + userid + "' and RenKeTerId='" + xueqi + "' and GraId='"+gread+"' )";
                        DataTable dt = db.DataTable(sql);
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                int claid = Convert.ToInt32(dr["ClaId"]);
                                HyperLink linkTM2 = new HyperLink();

                                string xxname = pg1.Server.HtmlDecode("<div style='text-align:center' class='accordionContent' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr["ClaName"]))) + "</div>";
                                linkTM2.Text = xxname;
                                paneTM.ContentContainer.Controls.Add(linkTM2);
                            }
                            // Types 3, 2 and 1 give the pane header no CSS class, while types "",
                            // 5 and 4 use accToggler.
                            paneTM.HeaderCssClass = "";
                            paneTM.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(paneTM);
                        }
                    }
                }
            }
            //主老师分配班级
            if (type == "2")
            {

                string sql1 = "select * from N25_Basic_Grade where GraId='" + gread + "' ";
                DataTable dt1 = db.DataTable(sql1);
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        AjaxControlToolkit.AccordionPane paneTM = new AjaxControlToolkit.AccordionPane();
                        Label lblHeaderTM = new Label();
                        string g = pg1.Server.HtmlDecode("<div style='text-align:center' class=''>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr1["GraName"]))) + "</div>";
                        lblHeaderTM.Text = g;
                        paneTM.HeaderContainer.Controls.Add(lblHeaderTM);

                        int gid = int.Parse(dr1["GraId"].ToString());
                        // Same shape as the type 3 query, but it matches on RenKeMainTeaId instead
                        // of RenKeTeaId.
                        string sql = "select * from N25_Basic_Class inner join N25_Basic_Grade on GraId=ClaGraId where " +
                                " ClaId in(select distinct ClaId from N25_Teachar_Renke inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + userid + "' and RenKeTerId='" + xueqi + "' and GraId='"+gread+"')";
                        DataTable dt = db.DataTable(sql);

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                int claid = Convert.ToInt32(dr["ClaId"]);
                                HyperLink linkTM2 = new HyperLink();

                                string xxname = pg1.Server.HtmlDecode("<div style='text-align:center' class='accordionContent' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr["ClaName"]))) + "</div>";
                                linkTM2.Text = xxname;
                                paneTM.ContentContainer.Controls.Add(linkTM2);

                            }
                            paneTM.HeaderCssClass = "";
                            paneTM.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(paneTM);
                        }
                    }
                }
            }

            //学员
            if (type == "1")
            {
                string sql1 = "select * from N25_Basic_Grade where GraId='" + gread + "' ";
                DataTable dt1 = db.DataTable(sql1);
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        AjaxControlToolkit.AccordionPane paneTM = new AjaxControlToolkit.AccordionPane();
                        Label lblHeaderTM = new Label();
                        string g = pg1.Server.HtmlDecode("<div style='text-align:center' class=''>") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr1["GraName"]))) + "</div>";
                        lblHeaderTM.Text = g;
                        paneTM.HeaderContainer.Controls.Add(lblHeaderTM);

                        int gid = int.Parse(dr1["GraId"].ToString());
                        // Unlike type 4, the user id is matched against ChaStuId directly, without
                        // going through N25_Student_Parents.
                        string sql = "select * from N25_Basic_Class inner join N25_Basic_Grade on GraId=ClaGraId where " +
                                " ClaId in(select distinct ClaId from N25_Student_Change inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId='" + userid + "' and ChaTerId='" + xueqi + "' and GraId='"+gread+"')";
                        DataTable dt = db.DataTable(sql);

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                int claid = Convert.ToInt32(dr["ClaId"]);
                                HyperLink linkTM2 = new HyperLink();
                                string xxname = pg1.Server.HtmlDecode("<div  class='accordionContent'  style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + pg1.Server.HtmlEncode(pg1.Server.HtmlDecode(Convert.ToString(dr["ClaName"]))) + "</div>";
                                linkTM2.Text = xxname;
                                paneTM.ContentContainer.Controls.Add(linkTM2);

                            }
                            paneTM.HeaderCssClass = "";
                            paneTM.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(paneTM);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Looks up a grade id by its exact grade name. If several grades share the name, the first
        /// returned row wins; if none match, the result is "".
        /// </summary>
        public string Get_GreadId(string nianji)
        {
            string shuju = "";
            DataTable dt = db.DataTable("select * from N25_Basic_Grade where GraName='" + QuoteSqlValue(nianji) + "'");
            if (dt.Rows.Count > 0)
            {
                shuju = dt.Rows[0]["GraId"].ToString();
            }
            else
            {
                shuju = "";
            }
            return shuju;
        }

        /// <summary>
        /// Adds one to RecClick of the matching record. The return codes are "1" when ExecuteSql
        /// reports false and "0" otherwise, so callers must check for "0", not "1", as the success
        /// value.
        /// </summary>
        public string Click_UpDate(string recid)
        {
            string sql = "update N25_Student_Rec set RecClick=RecClick+1 where RecId='" + QuoteSqlValue(recid) + "' ";
            if (db.ExecuteSql(sql) == false)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Each non-empty cleaned argument adds an " And column='value'" condition: t1 is the
        /// class, t2 and t3 the student number and name, t4 and t5 the parent number and name. The
        /// term t6 is always appended. Example: t1 "7", t6 "3", the rest empty gives " Where
        /// ChaClaId='7' and  ChaTerId='3'".
        /// </summary>
        public static string GetSqlString_N25_Basicl_Student_parents(string t1, string t2, string t3, string t4, string t5,string t6)
        {
            string s5 = "";
            // 班级
            string sid1 = "";

            // CleanSQL is applied to each search value before it is embedded; t6 is instead passed
            // through QuoteSqlValue.
            FastPaging oFasting = new FastPaging();

            sid1 = oFasting.CleanSQL(t1);
            // An empty cleaned value means "no filter on this column"; there is no placeholder
            // value such as "00" here.
            if (sid1 != "")
            {
                s5 = s5 + " And  ChaClaId='" + sid1.ToString() + "'";
            }

            sid1 = oFasting.CleanSQL(t2);
            if (sid1 != "")
            {
                s5 = s5 + " And StuItemNo= '" + sid1.ToString() + "' ";
            }

            sid1 = oFasting.CleanSQL(t3);
            if (sid1 != "")
            {
                s5 = s5 + " And StuName= '" + sid1.ToString() + "' ";
            }

            sid1 = oFasting.CleanSQL(t4);
            if (sid1 != "")
            {
                s5 = s5 + " And ParItemNo= '" + sid1.ToString() + "' ";
            }

            sid1 = oFasting.CleanSQL(t5);
            if (sid1 != "")
            {
                s5 = s5 + " And ParName= '" + sid1.ToString() + "' ";
            }

            // The term condition is added even when no other filter is given, so the result is
            // never an empty string.
            t6 = QuoteSqlValue(t6);
            if (s5 != "")
            {
                // Substring(4) drops the leading " And" (four characters) from the first condition
                // before "Where" is prefixed; the rest keep their " And".
                s5 = " Where" + s5.Substring(4) + " and  ChaTerId='"+t6+"'";
            }
            else
            {
                s5 = " Where  ChaTerId ='" + t6 + "'";
            }

            return s5;
        }

        /// <summary>
        /// xueqi, t1 and t2 filter term, grade and class; t3, t4 and t5 filter StuItemNo, StuNo and
        /// StuName. t6 and t7 are the start and end of a StuDate filter, and t8 is a term that is
        /// always appended. When xueqi is given as well, both term conditions are ANDed.
        /// </summary>
        public static string GetSqlString_N25_Basicl_Student(string xueqi, string t1, string t2, string t3, string t4, string t5, string t6, string t7,string t8)
        {
            // Receives only the TryParse result; the cleaned string, not the parsed DateTime, is
            // what goes into the SQL.
            DateTime i;

            string s5 = "";
            // 学期
            string sid = "";
            // 年级
            string sid1 = "";

            // 班级
            string sid2 = "";
            string sid3 = "";
            string sid4 = "";
            // 姓名
            string sid5 = "";
            string sid6 = "";
            

            FastPaging oFasting = new FastPaging();
            // Note the column spelling Chaterid here against ChaTerId for t8; both refer to the
            // term column in the filter text.
            sid = oFasting.CleanSQL(xueqi);

            if (sid != "")
            {
                s5 = s5 + " And  Chaterid='" + sid.ToString() + "'";
            }

            sid1 = oFasting.CleanSQL(t1);

            if (sid1 != "" )
            {
                s5 = s5 + " And  GraId='" + sid1.ToString() + "'";
            }

            sid2 = oFasting.CleanSQL(t2);

            if (sid2 != "")
            {
                s5 = s5 + " And ClaId= '" + sid2.ToString() + "' ";
            }

            sid3 = oFasting.CleanSQL(t3);

            if (sid3 != "")
            {
                s5 = s5 + " And StuItemNo= '" + sid3.ToString() + "' ";
            }

            sid4 = oFasting.CleanSQL(t4);

            if (sid4 != "")
            {
                s5 = s5 + " And StuNo= '" + sid4.ToString() + "' ";
            }

            sid5 = oFasting.CleanSQL(t5);

            if (sid5 != "")
            {
                s5 = s5 + " And StuName= '" + sid5.ToString() + "' ";
            }

            sid6 = oFasting.CleanSQL(t6);

            string a = oFasting.CleanSQL(t7);

            // With only a start or only an end value, StuDate must equal that value. With both,
            // the range is inclusive at both ends. A value that DateTime.TryParse rejects drops
            // the date condition; in the two-value case, both values must parse.
            if (sid6 != "" && a == "")
            {
                if (DateTime.TryParse(sid6, out i))
                {
                    s5 = s5 + " And StuDate= '" + sid6.ToString() + "' ";
                }

            }
            else if (sid6 == "" && a != "")
            {
                if (DateTime.TryParse(a, out i))
                {
                    s5 = s5 + " And StuDate= '" + a.ToString() + "' ";
                }
            }
            else if (sid6 != "" && a != "")
            {
                if (DateTime.TryParse(sid6, out i) && DateTime.TryParse(a, out i))
                {
                    s5 = s5 + " And StuDate>= '" + sid6.ToString() + "' and StuDate<='" + a.ToString() + "'"; 
                }
            }

            t8 = QuoteSqlValue(t8);
            if (s5 != "")
            {
                // Same Substring(4) trimming as in the parents builder, followed by the mandatory
                // term condition from t8.
                s5 = " Where" + s5.Substring(4)+" and  ChaTerId='"+t8+"'";
            }
            else
            {
                s5 = " Where  ChaTerId='"+t8+"'";

            }

            return s5;
        }

        /// <summary>
        /// Filters on term (t1) and grade (t2). "00" is the placeholder value of the term and grade
        /// dropdowns, so picking the placeholder skips that filter. With both at "00", the method
        /// returns "" and the caller's query runs unfiltered.
        /// </summary>
        public static string GetSqlString_N25_Basicl_CourseChi(string t1, string t2)
        {
            string s5 = "";
            // 学期
            string sid = "";
            // 年级
            string sid1 = "";

            FastPaging oFasting = new FastPaging();

            sid = oFasting.CleanSQL(t1);
            // Only "00" skips the filter; an empty cleaned value still adds a condition.
            if (sid != "00")
            {
                s5 = s5 + " And  ChiTerId='" + sid.ToString() + "'";
            }

            sid1 = oFasting.CleanSQL(t2);
            if (sid1 != "00")
            {
                s5 = s5 + " And ChiGraId= '" + sid1.ToString() + "' ";
            }

          

            if (s5 != "")
            {
                s5 = " Where" + s5.Substring(4);
            }

            return s5.ToString();
        }

        /// <summary>
        /// t1 is a department id, where "00" (the dlist_Depment placeholder) means no department
        /// filter. t2 and t3 are the teacher number and name and are skipped when empty. It returns
        /// "" when no filter applies.
        /// </summary>
        public static string GetSqlString_N25_Basicl_Teacher(string t1, string t2, string t3)
        {
            string s5 = "";
            // 部门
            string sid = "";
            // 编号
            string sid1 = "";

            // 姓名
            string sid2 = "";

            FastPaging oFasting = new FastPaging();

            sid = oFasting.CleanSQL(t1);
            if (sid != "00")
            {
                s5 = s5 + " And  TeaDepId='" + sid.ToString() + "'";
            }

            sid1 = oFasting.CleanSQL(t2);
            if (sid1 != "")
            {
                s5 = s5 + " And TeaItemNo= '" + sid1.ToString() + "' ";
            }

            sid2 = oFasting.CleanSQL(t3);
            if (sid2 != "")
            {
                s5 = s5 + " And TeaName= '" + sid2.ToString() + "' ";
            }


            if (s5 != "")
            {
                s5 = " Where" + s5.Substring(4);
            }

            return s5.ToString();
        }

        /// <summary>
        /// Returns the TerId of the first term flagged TerNow=1, or "" when no term is flagged.
        /// Display_Class_gread and the one-argument dlist_type rely on this value.
        /// </summary>
        public string GetTerId()
        {
            string shuju = "";
            DataTable dt = db.DataTable("select TerId from  N25_Basic_Term where TerNow=1");
            if (dt.Rows.Count > 0)
            {
                shuju = dt.Rows[0]["TerId"].ToString();
            }
            else
            {
                shuju = "";
            }
            return shuju;
        }

        /// <summary>
        /// Walks upward from the second-to-last row, comparing each cell with the cell directly
        /// below in the same column. On a match, the lower cell is hidden and the upper cell's
        /// RowSpan becomes the lower span plus one, or 2 when the lower span is still the default
        /// 0. Example: three rows "A","A","A" first give row 1 span 2 with row 2 hidden, then row 0
        /// span 3 with row 1 hidden. Each column is merged independently, and grids with fewer than
        /// two rows are left unchanged.
        /// </summary>
        public void MergeRows(GridView GridView1)
        {
            for (int rowIndex = GridView1.Rows.Count - 2; rowIndex >= 0; rowIndex--)
            {
                GridViewRow row = GridView1.Rows[rowIndex];
                GridViewRow previousRow = GridView1.Rows[rowIndex + 1];
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    if (row.Cells[i].Text == previousRow.Cells[i].Text)
                    {
                        row.Cells[i].RowSpan = previousRow.Cells[i].RowSpan < 1 ? 2 : previousRow.Cells[i].RowSpan + 1;
                        previousRow.Cells[i].Visible = false;
                    }
                }
            }
        }
       
        //合并行
        public static void GroupRows(GridView GridView1,int cellNum)
        {
            // GroupRows works top-down on column cellNum only. dr is the first row of a run, and n
            // counts the rows in that run. Equal cells below dr are hidden; on the first different
            // cell, dr gets RowSpan n, n resets to 1, and the loop breaks with sumRow on that row,
            // which becomes the next dr. Example: "A","A","B" gives row 0 span 2 with row 1
            // hidden, and row 2 is left untouched.
            int sumRow = 0;
            int n = 1;
            while (sumRow< GridView1.Rows.Count - 1)//遍历除最后行外所有行
            {
                GridViewRow dr = GridView1.Rows[sumRow];   //当前行数据

                sumRow++;  //行数累加
                while (sumRow< GridView1.Rows.Count)
                {
                    GridViewRow drNet = GridView1.Rows[sumRow];//下一行数据
            
                    if (dr.Cells[cellNum].Text == drNet.Cells[cellNum].Text)
                    {
                        drNet.Cells[cellNum].Visible = false;   //如果两行相等将合并
                        n++;      //n表示合并的行数    
                    }
                    else
                    {
                        dr.Cells[cellNum].RowSpan = n;  //如果本行与下一行数据不等，合并 n表示合并的行数
                        n = 1;    //合并的行数重新赋值
                        break;
                    }

                    // A run that reaches the last row never meets a differing cell, so its span
                    // has to be written here.
                    if (sumRow == GridView1.Rows.Count - 1)//如果为最后一行时
                    {
                        dr.Cells[cellNum].RowSpan = n;  //合并行数
                    }
                    sumRow++;
                }

            }


        }

        /// <summary>
        /// Item text is YeaName+TerName, and the value is TerId. The "00" placeholder is added only
        /// when at least one term exists, so an empty table leaves the list with no items. It is
        /// GetSqlString_N25_Basicl_CourseChi that treats "00" as "no filter".
        /// </summary>
        public void dlist_xueqi(DropDownList d1)
        {
            d1.Items.Clear();
            DataTable s1 = db.DataTable("select TerId,YeaName+TerName as kk from N25_Basic_Term  left join N25_Basic_Year on YeaId=TerYeaId  ");
            if (s1.Rows.Count > 0)
            {
                d1.Items.Add(new ListItem("请选择学期...", "00"));
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    // Column 1 of each row becomes the visible text and column 0 the value, the
                    // same pattern used by every dlist_* method. A DBNull text column shows as "".
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }


        /// <summary>
        /// Course list with the "00" placeholder, added only when courses exist.
        /// </summary>
        public void dlist_course(DropDownList d1)
        {
            d1.Items.Clear();
            DataTable s1 = db.DataTable("select CouId,CouName  from N25_Basic_Course  ");
            if (s1.Rows.Count > 0)
            {
                d1.Items.Add(new ListItem("请选择课程...", "00"));
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// Grade list with the "00" placeholder, added only when grades exist; the value is GraId.
        /// </summary>
        public void dlist_gread(DropDownList d1)
        {
            d1.Items.Clear();
            DataTable s1 = db.DataTable("select GraId,GraName from N25_Basic_Grade ");
            if (s1.Rows.Count > 0)
            {
                d1.Items.Add(new ListItem("请选择年级...", "00"));
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// The CheckBoxList overload has no placeholder, since it fills a multi-select of grades.
        /// </summary>
        public void dlist_gread(CheckBoxList d1)
        {
            d1.Items.Clear();
            DataTable s1 = db.DataTable("select GraId,GraName from N25_Basic_Grade ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// The RadioButtonList overload likewise adds no placeholder.
        /// </summary>
        public void dlist_gread(RadioButtonList d1)
        {
            d1.Items.Clear();
            DataTable s1 = db.DataTable("select GraId,GraName from N25_Basic_Grade ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }
 
        /// <summary>
        /// Lists the distinct N25_Traditional_Table entries assigned to teacher teaid in term
        /// terid, with no placeholder item. Because of the left join, an entry without a matching
        /// table row shows empty text.
        /// </summary>
        public void dlist_xm(DropDownList d1,string terid,string teaid)
        {
            d1.Items.Clear();
            DataTable s1 = db.DataTable("select distinct Tb_TabId,TabName from N25_Traditional_TeaManage left join N25_Traditional_Table on TabId=Tb_TabId where TbTerId='"+QuoteSqlValue(terid)+"' and TbTeaId='"+QuoteSqlValue(teaid)+"'   ");
            if (s1.Rows.Count > 0)
            {
                
                    for (int i = 0; i < s1.Rows.Count; i++)
                    {
                        d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                    }
              
            }
        }

        /// <summary>
        /// Unlike the term, course and grade lists, the "00" placeholder is added even when the
        /// department table is empty. "00" is the value GetSqlString_N25_Basicl_Teacher skips.
        /// </summary>
        public void dlist_Depment(DropDownList d1)
        {
            d1.Items.Clear();
            DataTable s1 = db.DataTable("select DepId,DepName from N25_Basic_Department ");
            d1.Items.Add(new ListItem("请选择部门...", "00"));
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// Lists the types of the given term; the placeholder value here is "", not "00".
        /// </summary>
        public void dlist_type(DropDownList d1,string terid)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择类型...", ""));
            DataTable s1 = db.DataTable("select ArcTypId,ArcTypName from N25_Basic_ArcType where ArcTerId='" + QuoteSqlValue(terid)+"' ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but it uses the current term from GetTerId. No type matches
        /// when no term is flagged current, leaving only the placeholder.
        /// </summary>
        public void dlist_type(DropDownList d1)
        {
            d1.Items.Clear();
            string terid = GetTerId();
            d1.Items.Add(new ListItem("请选择类型...", ""));
            DataTable s1 = db.DataTable("select ArcTypId,ArcTypName from N25_Basic_ArcType where ArcTerId='" + terid + "' ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// Every class with text GraName+ClaName and value ClaId; the placeholder value is "".
        /// </summary>
        public void dlist_class(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择班级...", ""));
            DataTable s1 = db.DataTable("select ClaId,GraName+ClaName as kk from N25_Basic_Class left join N25_Basic_Grade on GraId=ClaGraId  ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// The ListBox variant of the class list, with its own placeholder text.
        /// </summary>
        public void dlist_class(ListBox d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("<-班级->", ""));
            DataTable s1 = db.DataTable("select ClaId,GraName+ClaName as kk from N25_Basic_Class left join N25_Basic_Grade on GraId=ClaGraId  ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// Classes of grade t1 only, using the same text and value format as dlist_class.
        /// </summary>
        public void dlist_class_(DropDownList d1,string t1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择班级...", ""));
            DataTable s1 = db.DataTable("select ClaId,GraName+ClaName as kk from N25_Basic_Class left join N25_Basic_Grade on GraId=ClaGraId where GraId='"+QuoteSqlValue(t1)+"'   ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// The distinct classes where teaid is RenKeMainTeaId in term terid; the value is
        /// RenKeClaId.
        /// </summary>
        public void dlist_mainteaclass_(DropDownList d1,string teaid,string terid)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择班级...", ""));
            DataTable s1 = db.DataTable("select  distinct RenKeClaId,GraName+ClaName as kk  from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='"+QuoteSqlValue(teaid)+"' and RenKeTerId='"+QuoteSqlValue(terid)+"'   ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// Same as dlist_mainteaclass_, but it matches the teacher as RenKeTeaId.
        /// </summary>
        public void dlist_renketeaclass_(DropDownList d1, string teaid, string terid)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("请选择班级...", ""));
            DataTable s1 = db.DataTable("select  distinct RenKeClaId,GraName+ClaName as kk  from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + QuoteSqlValue(teaid) + "' and RenKeTerId='" + QuoteSqlValue(terid) + "'  ");
            if (s1.Rows.Count > 0)
            {
                for (int i = 0; i < s1.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(s1.Rows[i].ItemArray[1].ToString(), s1.Rows[i].ItemArray[0].ToString()));
                }
            }
        }

        /// <summary>
        /// Doubles every single quote, so "a'b" becomes "a''b". The result is only meaningful
        /// inside a single-quoted SQL literal and must be applied once per value. A null value is
        /// returned unchanged.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }
      
    }
}
