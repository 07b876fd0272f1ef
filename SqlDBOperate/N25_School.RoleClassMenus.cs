/*
 * Builds the grade-and-class navigation inside an AjaxControlToolkit Accordion named Accordion1 on
 * the page that is serving the current request. Both public methods read the current term through
 * GetTerId and pick a query by the type code. They then add panes whose entries are clickable divs
 * that call the client function ffxx with a numeric class id. Display gives each grade its own
 * pane for every type. Display_Class does the same for type "" and "5", but for "1" to "4" it puts
 * all matching classes into one pane with no header. Every user id and term id is passed through
 * EscapeSqlText before it is spliced into SQL text.
 */
using DB_DLL;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using AjaxControlToolkit;
using System.Web.SessionState;

namespace SqlDBOperate
{
    public partial class N25_School
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil, which SQL reads back as O'Neil. Null stays null, and string
        /// concatenation then inserts nothing, so the literal becomes ''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills Accordion1 with one pane per grade. Type "" or "5" lists every grade with all its
        /// classes. Type "1" filters by student id and "4" by the student linked to a parent id.
        /// Type "3" filters by RenKeTeaId and "2" by RenKeMainTeaId, and all four of these use the
        /// current term. Any other type adds nothing. Panes are appended and never cleared, so two
        /// calls in one request show each grade twice.
        /// </summary>
        public void Display(string type,string userid)
        {

            // The request handler must be a Page; otherwise page is null and the FindControl call
            // below throws.
            Page page = HttpContext.Current.Handler as Page;
         
            // FindControl on the Page searches the page's own naming container. If no control with
            // ID Accordion1 is found there, the cast yields null and the first Panes.Add throws.
            Accordion Accordion1 = (Accordion)page.FindControl("Accordion1");

            string terID = "";
            // The term id is used only by the role queries for types 1 to 4; types "" and "5"
            // ignore it.
            terID = GetTerId();
            // Both are reassigned for every grade row, so each grade gets a fresh pane and a fresh
            // header label.
            AccordionPane xz1 = null;
            Label la1 = null;

            // An empty type is tested on its own. The else-if chain below never matches "", so
            // only this block runs for it.
            if (type == "")
            {
                string sql = "select * from N25_Basic_Grade ";
                DataTable dt = db.DataTable(sql);

                // With no grade rows, nothing is added and the accordion stays as it was.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        // HtmlDecode turns entities back into characters, and the Label writes its
                        // Text without encoding. GraName is therefore encoded again before it
                        // reaches the page, so it shows as text.
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class=''>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        // Example: a GraName of 'A&amp;B' decodes to 'A&B' and is encoded back to
                        // 'A&amp;B', so the browser shows A&B rather than raw markup.
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        // GraId is read through its text form, so it must hold an integer. A
                        // DBNull gives an empty string, and int.Parse then throws.
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        // gradeid is an int, so the formatted filter holds only digits, e.g.
                        // ClaGraId=3.
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0}", gradeid);
                        DataTable tc = db.DataTable(cla);
                        // A grade with no classes is skipped. Its pane is built but never added,
                        // so it does not appear.
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow c in tc.Rows)
                            {
                                // claid is an int, so the onclick becomes e.g. ffxx(12), and
                                // nothing from the row's text reaches the script call.
                                int claid = Convert.ToInt32(c["ClaId"]);

                                // The HyperLink gets no NavigateUrl here. It serves only as a
                                // container whose Text carries the clickable div.
                                HyperLink li1 = new HyperLink();

                                // The opening tag is a literal with no entities, so HtmlDecode
                                // returns it unchanged. Only ClaName goes through the
                                // decode-then-encode step.
                                string context12 = page.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(c["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                            }
                            // The styling and the Panes.Add call sit inside the class-count check,
                            // which is what drops empty grades.
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }


            // Type 5 repeats the empty-type block exactly, listing all grades and classes
            // regardless of user or term.
            if (type=="5")
            {
                string sql = "select * from N25_Basic_Grade ";
                   DataTable dt = db.DataTable(sql);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class=''>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0}", gradeid);
                        DataTable tc = db.DataTable(cla);
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow c in tc.Rows)
                            {
                                int claid = Convert.ToInt32(c["ClaId"]);

                                HyperLink li1 = new HyperLink();

                                string context12 = page.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(c["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                            }
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }
            
            else if (type=="4")
            {
                // Grades are limited to those holding a class that the parent's student is
                // recorded in for the current term. Example: for ParId P1 whose ParStuId is S7,
                // only grades of classes with an N25_Student_Change row for S7 and terID qualify.
                string sql = "select * from N25_Basic_Grade where GraId in(select distinct GraId from N25_Student_Change inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId=(select ParStuId from N25_Student_Parents where ParId='" + EscapeSqlText(userid) + "') and ChaTerId='" + EscapeSqlText(terID) + "')  ";
                DataTable dt = db.DataTable(sql);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class='' >") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        // The grade id comes from a row that passed the parent filter, and the
                        // class query below narrows that grade again by the same filter.
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        // The class filter maps userid through N25_Student_Parents, as the grade
                        // query above does; each grade
                        // pane therefore lists only classes whose ClaId is in this filter for the
                        // same term.
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0} and ClaId in(select distinct ClaId from N25_Student_Change inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId=(select ParStuId from N25_Student_Parents where ParId='" + EscapeSqlText(userid) + "') and ChaTerId='" + EscapeSqlText(terID) + "')", gradeid);
                        DataTable tc = db.DataTable(cla);
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow c in tc.Rows)
                            {
                                int claid = Convert.ToInt32(c["ClaId"]);

                                HyperLink li1 = new HyperLink();

                                // This is the same clickable-div markup as the other branches,
                                // keyed by the numeric ClaId.
                                string context12 = page.Server.HtmlDecode("<div    style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(c["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                            }
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            // A pane is added only when the parent's student has at least one
                            // class in this grade for the term.
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }
            else if (type == "3")
            {
                // Type 3 selects grades through N25_Teachar_Renke rows whose RenKeTeaId equals
                // userid and whose RenKeTerId equals the current term.
                string sql = "select * from N25_Basic_Grade where GraId in(select distinct GraId from N25_Teachar_Renke inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlText(userid) + "' and RenKeTerId='" + EscapeSqlText(terID) + "')  ";
                DataTable dt = db.DataTable(sql);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class=''>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        // The teacher-and-term subquery from the grade query is repeated here,
                        // narrowed to this grade. The pane therefore lists only that teacher's
                        // classes in it, not every class of the grade.
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0} and ClaId in(select distinct ClaId from N25_Teachar_Renke inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlText(userid) + "' and RenKeTerId='" + EscapeSqlText(terID) + "')", gradeid);
                        DataTable tc = db.DataTable(cla);
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow c in tc.Rows)
                            {
                                int claid = Convert.ToInt32(c["ClaId"]);

                                HyperLink li1 = new HyperLink();

                                string context12 = page.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(c["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                            }
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            // Grades where the teacher has no class left after the filter get no
                            // pane.
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }
            else if (type=="2")
            {
                // Type 2 matches on RenKeMainTeaId instead of RenKeTeaId; otherwise the flow is
                // the same as type 3.
                string sql = "select * from N25_Basic_Grade where GraId in(select distinct GraId from N25_Teachar_Renke inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlText(userid) + "' and RenKeTerId='" + EscapeSqlText(terID) + "')  ";
                DataTable dt = db.DataTable(sql);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class=''>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        // RenKeMainTeaId is used again, matching the grade query, so each pane's
                        // classes come from the same rows that selected the grade.
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0} and ClaId in(select distinct ClaId from N25_Teachar_Renke inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlText(userid) + "' and RenKeTerId='" + EscapeSqlText(terID) + "')", gradeid);
                        DataTable tc = db.DataTable(cla);
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow c in tc.Rows)
                            {
                                int claid = Convert.ToInt32(c["ClaId"]);

                                HyperLink li1 = new HyperLink();

                                string context12 = page.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(c["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                            }
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }
            else if (type == "1")
            {
                // Type 1 uses userid directly as ChaStuId, whereas type 4 first maps a parent id
                // to ParStuId.
                string sql = "select * from N25_Basic_Grade where GraId in(select distinct GraId from N25_Student_Change inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId='" + EscapeSqlText(userid) + "' and ChaTerId='" + EscapeSqlText(terID) + "')  ";
                DataTable dt = db.DataTable(sql);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class='' >") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        // The student-and-term subquery is repeated for each grade, so a pane
                        // lists only that student's classes in the grade.
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0} and ClaId in(select distinct ClaId from N25_Student_Change inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId='" + EscapeSqlText(userid) + "' and ChaTerId='" + EscapeSqlText(terID) + "')", gradeid);
                        DataTable tc = db.DataTable(cla);
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow c in tc.Rows)
                            {
                                int claid = Convert.ToInt32(c["ClaId"]);

                                HyperLink li1 = new HyperLink();

                                string context12 = page.Server.HtmlDecode("<div    style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(c["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                            }
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            // The pane is added only when the student has a class in this grade.
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Works like Display for types "" and "5". For types "1" to "4", a single query joined to
        /// N25_Basic_Grade gathers the user's classes, and all of them go into one pane with no
        /// header. Each entry shows grade and class as "GraName-ClaName". Any other type adds
        /// nothing, and repeated calls append.
        /// </summary>
        public void Display_Class(string type,string userid)
        {
            
           // Same precondition as Display: the handler must be a Page that holds Accordion1 where
           // FindControl can reach it.
           Page page = HttpContext.Current.Handler as Page;
            Accordion Accordion1 = (Accordion)page.FindControl("Accordion1");

            string terID = "";
            // terID filters only the role branches "1" to "4".
            terID = GetTerId();
            // These locals are shared across the branches, and each branch assigns them before it
            // reads them.
            string sql;
            AccordionPane xz1;
            Label la1;
            DataTable dt;
            DataTable tc;
            HyperLink li1;
            int claid;


            // An empty type gives the full grade-by-grade listing, the same output as Display for
            // "".
            if (type == "")
            {
                sql = "select * from N25_Basic_Grade ";
                dt = db.DataTable(sql);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class=''>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0}", gradeid);
                        tc = db.DataTable(cla);
                        // Grades without classes are left out, as in Display.
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow cc in tc.Rows)
                            {
                                claid = Convert.ToInt32(cc["ClaId"]);

                                li1 = new HyperLink();

                                string context12 = page.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(cc["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                               
                            }
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            // One pane per grade that has classes.
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }

            // Type 5 repeats the empty-type listing unchanged.
            if (type == "5")
            {
                sql = "select * from N25_Basic_Grade ";
                dt = db.DataTable(sql);

                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        xz1 = new AjaxControlToolkit.AccordionPane();
                        la1 = new Label();
                        string context = page.Server.HtmlDecode("<div style='text-align:center' class=''>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                        la1.Text = context;
                        xz1.HeaderContainer.Controls.Add(la1);
                        int gradeid = int.Parse(dr["GraId"].ToString());
                        string cla = string.Format("select * from N25_Basic_Class where ClaGraId={0}", gradeid);
                        tc = db.DataTable(cla);
                        if (tc.Rows.Count > 0)
                        {
                            foreach (DataRow cc in tc.Rows)
                            {
                               claid = Convert.ToInt32(cc["ClaId"]);

                                li1 = new HyperLink();

                                string context12 = page.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") class='accordionContent'>") + page.Server.HtmlEncode(page.Server.HtmlDecode(Convert.ToString(cc["ClaName"]))) + "</div>";

                                li1.Text = context12;
                                xz1.ContentContainer.Controls.Add(li1);
                               
                            }
                            xz1.HeaderCssClass = "accToggler";
                            xz1.ContentCssClass = "accContent";
                            Accordion1.Panes.Add(xz1);
                        }
                    }
                }
            }
            else if (type == "4")
            {
                // One pane holds every class for this role. It gets no header control and is added
                // only if at least one class row comes back.
                xz1 = new AjaxControlToolkit.AccordionPane();
                // Joining N25_Basic_Grade supplies GraName for each class, so no per-grade query
                // is needed. The classes must belong to the parent's student in the current term.
                string cla = "select * from N25_Basic_Class inner join N25_Basic_Grade on GraId=ClaGraId  where ClaId in(select distinct ClaId from N25_Student_Change inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId=(select ParStuId from N25_Student_Parents where ParId='" + EscapeSqlText(userid) + "') and ChaTerId='" + EscapeSqlText(terID) + "')";
                tc = db.DataTable(string.Format(cla));
                if (tc.Rows.Count > 0)
                {
                    foreach (DataRow cc in tc.Rows)
                    {
                        // claid is numeric, so the onclick argument is always an integer literal.
                        claid = Convert.ToInt32(cc["ClaId"]);
                        li1 = new HyperLink();
                        // The entry text is grade and class joined by a hyphen. For example,
                        // GraName 'Grade 2' and ClaName 'Class 3' give 'Grade 2-Class 3', which is
                        // decoded and then encoded as one string.
                        string context12 = page.Server.HtmlDecode("<div style='text-align:center' class='accordionContent' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + page.Server.HtmlEncode(page.Server.HtmlDecode(cc["GraName"].ToString() + "-" + Convert.ToString(cc["ClaName"]))) + "</div>";
                        li1.Text = context12;
                        xz1.ContentContainer.Controls.Add(li1);
                    }
                    // The empty HeaderCssClass goes with the empty header, unlike the accToggler
                    // header of the per-grade panes.
                    xz1.HeaderCssClass = "";
                    xz1.ContentCssClass = "accContent";
                    // With zero rows the pane is dropped, so this user gets no pane at all.
                    Accordion1.Panes.Add(xz1);
                }
            } 
            else if (type == "3")
            {
                xz1 = new AjaxControlToolkit.AccordionPane();
                // Type 3 gathers the classes linked to the teacher through RenKeTeaId in the
                // current term.
                string cla = "select * from N25_Basic_Class inner join N25_Basic_Grade on GraId=ClaGraId where   ClaId in(select distinct ClaId from N25_Teachar_Renke inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlText(userid) + "' and RenKeTerId='" + EscapeSqlText(terID) + "')";
                tc = db.DataTable(string.Format(cla));
                if (tc.Rows.Count > 0)
                {
                    foreach (DataRow cc in tc.Rows)
                    {
                        claid = Convert.ToInt32(cc["ClaId"]);
                        li1 = new HyperLink();
                        string context12 = page.Server.HtmlDecode("<div style='text-align:center' class='accordionContent' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + page.Server.HtmlEncode(page.Server.HtmlDecode(cc["GraName"].ToString() + "-" + Convert.ToString(cc["ClaName"]))) + "</div>";
                        li1.Text = context12;
                        xz1.ContentContainer.Controls.Add(li1);
                    }
                    xz1.HeaderCssClass = "";
                    xz1.ContentCssClass = "accContent";
                    // Added only when at least one class matched.
                    Accordion1.Panes.Add(xz1);
                }
            }
            else if (type == "2")
            {
                xz1 = new AjaxControlToolkit.AccordionPane();
                // Type 2 uses RenKeMainTeaId in place of RenKeTeaId; the rest matches type 3.
                string cla = "select * from N25_Basic_Class inner join N25_Basic_Grade on GraId=ClaGraId where  ClaId in(select distinct ClaId from N25_Teachar_Renke inner join N25_Basic_Class on  RenKeClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlText(userid) + "' and RenKeTerId='" + EscapeSqlText(terID) + "')";
                tc = db.DataTable(string.Format(cla));
                if (tc.Rows.Count > 0)
                {
                    foreach (DataRow cc in tc.Rows)
                    {
                        claid = Convert.ToInt32(cc["ClaId"]);
                        li1 = new HyperLink();
                        string context12 = page.Server.HtmlDecode("<div style='text-align:center' class='accordionContent' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + page.Server.HtmlEncode(page.Server.HtmlDecode(cc["GraName"].ToString() + "-" + Convert.ToString(cc["ClaName"]))) + "</div>";
                        li1.Text = context12;
                        xz1.ContentContainer.Controls.Add(li1);
                    }
                    xz1.HeaderCssClass = "";
                    xz1.ContentCssClass = "accContent";
                    Accordion1.Panes.Add(xz1);
                }
            }
            else if (type == "1")
            {
                xz1 = new AjaxControlToolkit.AccordionPane();
                // Type 1 uses userid directly as the student id and does not go through
                // N25_Student_Parents.
                string cla = "select * from N25_Basic_Class inner join N25_Basic_Grade on GraId=ClaGraId where  ClaId in(select distinct ClaId from N25_Student_Change inner join N25_Basic_Class on  ChaClaId=ClaId inner join N25_Basic_Grade on GraId=ClaGraId where ChaStuId='" + EscapeSqlText(userid) + "' and ChaTerId='" + EscapeSqlText(terID) + "')";
                tc = db.DataTable(string.Format(cla));
                if (tc.Rows.Count > 0)
                {
                    foreach (DataRow cc in tc.Rows)
                    {
                        claid = Convert.ToInt32(cc["ClaId"]);
                        li1 = new HyperLink();
                        // The attributes are ordered differently from the other branches, but the
                        // onclick still passes the numeric ClaId, and the text is still the
                        // encoded grade-class pair.
                        string context12 = page.Server.HtmlDecode("<div  class='accordionContent'  style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + claid + ") >") + page.Server.HtmlEncode(page.Server.HtmlDecode(cc["GraName"].ToString() + "-" + Convert.ToString(cc["ClaName"]))) + "</div>";
                        li1.Text = context12;
                        xz1.ContentContainer.Controls.Add(li1);
                    }
                    xz1.HeaderCssClass = "";
                    xz1.ContentCssClass = "accContent";
                    // As in the other single-pane branches, this runs only when the student has at
                    // least one class in the term.
                    Accordion1.Panes.Add(xz1);
                }
            } 
        }

    }
}
