/*
 * Builds the header and columns of the class conduct ranking grids from the check items in
 * TORLETOR_Traditional_Table. Each item's TabCheck value (1, 2 or 3) puts it in one of three
 * groups. Every method reads the whole table and the group counts on each call, walks the rows in
 * table order, and adds one column or header cell per item. After the last item of group 2 or 3 it
 * adds a sub-total bound to StaTotal_1 or StaTotal_2. The column builders first strip the grid's
 * BoundField and TemplateField columns and then append, so each call replaces the previous layout.
 * The header builder's cell order matches the run from 班级 to 排名 in TreeViewBindMethod_tongji_2 and
 * _3.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Xml.Serialization;
using AjaxControlToolkit;
using NetServ.Net.Json;
using System.Configuration; //引用库

namespace SqlDBOperate
{
    public partial class FastPaging
    {
        /// <summary>
        /// Rebuilds the two-row report header from TORLETOR_Traditional_Table. TabCheck=1 items
        /// each take one full-height cell. TabCheck=2 and TabCheck=3 items sit under the two group
        /// cells, and each group ends with a sub-total cell. The collection is cleared first, so
        /// calling this again does not duplicate cells.
        /// </summary>
        public void TreeViewBindMethod_tongji_header_1(System.Web.UI.WebControls.TableCellCollection tcheader)
        {

            // Each call makes its own query helper and caches nothing, so the header reflects the
            // table as it is at the moment of the call.
            SqlServer sq = new SqlServer("connStr[TORLETOR175_School]");
            // This select has no ORDER BY, so the order SQL Server returns rows in fixes the
            // left-to-right order of item cells. Column 1 of each row supplies the displayed name.
            System.Data.DataTable dt = sq.DataTable("select * from TORLETOR_Traditional_Table  ");
            int checkcount = dt.Rows.Count;

            // The per-group counts are read before the loops so each loop can tell when it has
            // reached a group's last item. A count query returns one row, so Rows[0][0] exists
            // even when the group is empty.
            System.Data.DataTable dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=2");
            int ti_2 = int.Parse(dt_2.Rows[0][0].ToString());

            dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=3");
            int ti_3 = int.Parse(dt_2.Rows[0][0].ToString());

            dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=1");
            int ti_1 = int.Parse(dt_2.Rows[0][0].ToString());
            // kkkkk counts group 1 items, and kkkkk_1 and kkkkk_2 count group 2 and 3 items in the
            // second-row loops. The classnametdcount pair becomes the colspans of the two group
            // cells.
            int kkkkk_1 = 0;
            int kkkkk_2 = 0;
            int kkkkk = 0;
            int classnametdcount_1 = 0;
            int classnametdcount_2 = 0;

            tcheader.Clear();
            // Cell 0 is the class-name cell, and rowspan 2 lets it cover both header rows, so the
            // second row needs no cell under it.
            tcheader.Add(new TableHeaderCell());
            tcheader[0].Attributes.Add("rowspan", "2");
            tcheader[0].Text = "班级";
            tcheader[0].Attributes.Add("align", "center");

            // kkkk2 is the index of the cell just added. It is raised by one before every Add, so
            // tcheader[kkkk2] is the new cell. An Add without the matching increment would make
            // later lines style the wrong cell.
            int kkkk2 = 0;
            // This first pass puts group 1 items straight into the first row as full-height cells.
            // Group 2 and 3 rows are only counted here, for the colspans below.
            for (int i = 0; i < checkcount; i++)
            {
                // TabCheck is compared as text. A null value becomes an empty string, so such a
                // row matches no branch and gets no cell.
                if (dt.Rows[i]["TabCheck"].ToString() == "1")
                {
                    kkkkk = kkkkk + 1;
                    kkkk2 = kkkk2 + 1;
                    // Both branches build the same full-height cell, so the last group 1 item
                    // looks like the others.
                    if (kkkkk == ti_1)
                    {
                        tcheader.Add(new TableHeaderCell());
                        tcheader[kkkk2].Attributes.Add("rowspan", "2");
                        tcheader[kkkk2].Text = dt.Rows[i][1].ToString();
                        tcheader[kkkk2].Attributes.Add("align", "center");
                    }
                    else
                    {
                        tcheader.Add(new TableHeaderCell());
                        tcheader[kkkk2].Attributes.Add("rowspan", "2");
                        tcheader[kkkk2].Text = dt.Rows[i][1].ToString();
                        tcheader[kkkk2].Attributes.Add("align", "center");
                    }

                }
                else if (dt.Rows[i]["TabCheck"].ToString() == "2")
                {
                    classnametdcount_1 = classnametdcount_1 + 1;
                }
                else if (dt.Rows[i]["TabCheck"].ToString() == "3")
                {
                    classnametdcount_2 = classnametdcount_2 + 1;
                }
            }
            // One extra column per group makes room for the 总分1 and 总分2 cells on the second row.
            // For example, 3 group 2 items give colspan 4: 3 item cells plus 总分1. With no group 2
            // items the colspan is still 1, but the second-row loop adds no cell for that group.
            classnametdcount_1 = classnametdcount_1 + 1;
            classnametdcount_2 = classnametdcount_2 + 1;

            kkkk2 = kkkk2 + 1;
            tcheader.Add(new TableHeaderCell());
            // This colspan ties the first-row group cell to its second-row cells. If it differs
            // from the number of cells the later loop adds, every column to its right shifts.
            tcheader[kkkk2].Attributes.Add("colspan", classnametdcount_1.ToString());
            tcheader[kkkk2].Attributes["align"]="center";
            tcheader[kkkk2].Text = "年级组常规检查60%";
            tcheader[kkkk2].Attributes.Add("style","height:20px;");
            kkkk2 = kkkk2 + 1;
            tcheader.Add(new TableHeaderCell());
            tcheader[kkkk2].Attributes.Add("colspan", classnametdcount_2.ToString());
            tcheader[kkkk2].Attributes.Add("align", "center");
            tcheader[kkkk2].Text = "学生处抽查40%";
            // The four summary cells span both rows, like the class cell, so they take no space in
            // the second row.
            kkkk2 = kkkk2 + 1;
            tcheader.Add(new TableHeaderCell());
            tcheader[kkkk2].Attributes.Add("rowspan", "2");
            tcheader[kkkk2].Text = "本周";
            kkkk2 = kkkk2 + 1;
            tcheader.Add(new TableHeaderCell());
            tcheader[kkkk2].Attributes.Add("rowspan", "2");
            tcheader[kkkk2].Attributes.Add("align", "center");
            tcheader[kkkk2].Text = "上周";
            kkkk2 = kkkk2 + 1;
            tcheader.Add(new TableHeaderCell());
            tcheader[kkkk2].Attributes.Add("rowspan", "2");
            tcheader[kkkk2].Text = "两周";
            kkkk2 = kkkk2 + 1;
            tcheader.Add(new TableHeaderCell());
            tcheader[kkkk2].Attributes.Add("rowspan", "2");
            // The cell text carries raw markup that closes this header row and opens a new one,
            // since TableCell.Text is written out unencoded. Every cell added after this one
            // renders in the second row, so moving a cell past this point moves it to the second
            // row.
            tcheader[kkkk2].Text = "排名</th></tr><tr>";


            // The second row starts with group 2: item cells in table order, then 总分1 right after
            // the last one, so the sub-total sits at the end of the first group cell's span.
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "2")
                {
                    kkkkk_1 = kkkkk_1 + 1;
                    kkkk2 = kkkk2 + 1;
                    tcheader.Add(new TableHeaderCell());
                    // Only the text before the first "(" is kept; a name without "(" stays whole.
                    tcheader[kkkk2].Text = dt.Rows[i][1].ToString().Split('(')[0];
                    // ti_2 comes from its own count query. 总分1 is added only when the running
                    // count equals it exactly, so a count the loop never reaches leaves the group
                    // without its sub-total.
                    if (ti_2 == kkkkk_1)
                    {
                        kkkk2 = kkkk2 + 1;
                        tcheader.Add(new TableHeaderCell());
                        tcheader[kkkk2].Text = "总分1";
                    }
                }
            }
            // Group 3 follows the same pattern under the second group cell and closes with 总分2.
            // For example, 2 group 1, 3 group 2 and 2 group 3 items give 9 first-row cells and 7
            // second-row cells, 16 in all.
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "3")
                {
                    kkkkk_2 = kkkkk_2 + 1;
                    kkkk2 = kkkk2 + 1;
                    tcheader.Add(new TableHeaderCell());
                    // Group 3 names are cut at "(" the same way.
                    tcheader[kkkk2].Text = dt.Rows[i][1].ToString().Split('(')[0];
                    if (ti_3 == kkkkk_2)
                    {
                        kkkk2 = kkkk2 + 1;
                        tcheader.Add(new TableHeaderCell());
                        tcheader[kkkk2].Text = "总分2";
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the grid's data columns with a hidden 学期 column, 班级, the group 2 item columns
        /// ending with 总分1, and then the group 1 item columns. It adds no group 3 or summary
        /// columns, and its group 2 headers keep the full item name.
        /// </summary>
        public void TreeViewBindMethod_tongji_Columns_1(GridView gv)
        {
            // Walking from the end lets RemoveAt drop a column without shifting the indexes still
            // to be checked. Only columns whose exact runtime type is BoundField or TemplateField
            // are removed. Other types stay, including derived ones such as CheckBoxField, and
            // they end up before the columns appended below.
            for (int col = (gv.Columns.Count - 1); col >= 0; col--)
            {
                if (gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                { gv.Columns.RemoveAt(col); }
            }

            System.Drawing.Color color1 = System.Drawing.Color.Black;
            System.Web.UI.WebControls.BoundField bf = new System.Web.UI.WebControls.BoundField();
            bf.DataField = "k";
            bf.HeaderText = "学期";
            // 学期 is bound to k but not rendered in this grid, so the class name is the first
            // visible column.
            bf.Visible = false;
            bf.SortExpression = "k";
            gv.Columns.Add(bf);
            //打印时需此步骤 显示班级名称 
            System.Web.UI.WebControls.BoundField bf1 = new System.Web.UI.WebControls.BoundField();
            bf1.DataField = "k1";
            bf1.HeaderText = "班级";
            bf1.Visible = true;
            // The sort expression names two fields, so sorting this column orders rows by GraSort
            // and then ClaSort rather than by the displayed k1 text.
            bf1.SortExpression = "GraSort,ClaSort";
            // HtmlEncode is off, so markup in k1 is rendered as markup instead of shown as text.
            bf1.HtmlEncode = false;
            bf1.HeaderStyle.ForeColor = color1;

            gv.Columns.Add(bf1);

            SqlServer sq = new SqlServer("connStr[TORLETOR175_School]");
            System.Data.DataTable dt = sq.DataTable("select * from TORLETOR_Traditional_Table ");
            int checkcount = dt.Rows.Count;
            System.Data.DataTable dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=2");
            // int.Parse works on the count's string form. A count of 0 means no 总分1 column is
            // added, because i22 never equals 0 inside the loop.
            int ti_2 = int.Parse(dt_2.Rows[0][0].ToString());

            dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=3");
            int ti_3 = int.Parse(dt_2.Rows[0][0].ToString());
            int i33 = 0;
            int i22 = 0;

            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "2")
                {
                    TemplateField tfield = new TemplateField();
                    // The sort expression and the name given to MyTemplate are both "Pro" followed
                    // by the row's first column value; a value of 7 gives "Pro7". Change both
                    // together so sorting uses the same name the template is given.
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString();
                    // Only these group 2 headers are set to wrap, since their full names are kept
                    // in this grid.
                    tfield.HeaderStyle.Wrap = true;
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                    i22 = i22 + 1;
                    // The sub-total column goes right after the last group 2 item, found by
                    // comparing the running count with ti_2.
                    if (i22 == ti_2)
                    {
                        System.Web.UI.WebControls.BoundField bf2 = new System.Web.UI.WebControls.BoundField();
                        bf2.DataField = "StaTotal_1";
                        bf2.HeaderText = "总分1";
                        bf2.Visible = true;
                        bf2.HtmlEncode = false;
                        bf2.SortExpression = "StaTotal_1";
                        bf2.ItemStyle.ForeColor = color1;
                        bf2.HeaderStyle.ForeColor = color1;
                        gv.Columns.Add(bf2);
                    }
                }
            }
            // Group 1 items come after the group 2 block in this grid, the reverse of the header
            // builder and of TreeViewBindMethod_tongji_2.
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "1")
                {
                    TemplateField tfield = new TemplateField();
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString();
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                }
            }
        }

        /// <summary>
        /// Replaces the data columns with hidden 学期, 班级, the group 3 item columns ending with 总分2,
        /// and then the 本周, 上周, 两周 and 排名 columns. Because it clears the columns first, on the same
        /// grid it replaces what TreeViewBindMethod_tongji_Columns_1 added instead of extending it.
        /// </summary>
        public void TreeViewBindMethod_tongji_Columns_2(GridView gv)
        {
            // This uses the same exact-type removal as TreeViewBindMethod_tongji_Columns_1, so
            // other column types stay in front.
            for (int col = (gv.Columns.Count - 1); col >= 0; col--)
            {
                if (gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                { gv.Columns.RemoveAt(col); }
            }
            System.Drawing.Color color1 = System.Drawing.Color.Black;
            System.Web.UI.WebControls.BoundField bf = new System.Web.UI.WebControls.BoundField();
            bf.DataField = "k";
            bf.HeaderText = "学期";
            bf.Visible = false;
            bf.SortExpression = "k";
            gv.Columns.Add(bf);
            //打印时需此步骤 显示班级名称 
            System.Web.UI.WebControls.BoundField bf1 = new System.Web.UI.WebControls.BoundField();
            bf1.DataField = "k1";
            bf1.HeaderText = "班级";
            bf1.Visible = true;
            bf1.SortExpression = "GraSort,ClaSort";
            bf1.HtmlEncode = false;
            bf1.HeaderStyle.ForeColor = color1;

            gv.Columns.Add(bf1);

            SqlServer sq = new SqlServer("connStr[TORLETOR175_School]");
            System.Data.DataTable dt = sq.DataTable("select * from TORLETOR_Traditional_Table ");
            int checkcount = dt.Rows.Count;
            System.Data.DataTable dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=2");
            int ti_2 = int.Parse(dt_2.Rows[0][0].ToString());

            dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=3");
            int ti_3 = int.Parse(dt_2.Rows[0][0].ToString());
            int i33 = 0;
            int i22 = 0;

            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "3")
                {
                    TemplateField tfield = new TemplateField();
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    // Group 3 headers keep the full item name here; TreeViewBindMethod_tongji_2
                    // and _3 cut it at "(".
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString();
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                    i33 = i33 + 1;
                    // 总分2 is appended once, directly after the last group 3 item column.
                    if (i33 == ti_3)
                    {
                        System.Web.UI.WebControls.BoundField bf2 = new System.Web.UI.WebControls.BoundField();
                        bf2.DataField = "StaTotal_2";
                        bf2.HeaderText = "总分2";
                        bf2.Visible = true;
                        bf2.HtmlEncode = false;
                        bf2.SortExpression = "StaTotal_2";
                        bf2.ItemStyle.ForeColor = color1;
                        bf2.HeaderStyle.ForeColor = color1;
                        gv.Columns.Add(bf2);
                    }
                }
            }



            // 本周 is a plain bound column over StaTotal with encoding off. 上周, 两周 and 排名 below are
            // template columns that pass their field name to MyTemplate and sort by the same name.
            System.Web.UI.WebControls.BoundField bf21 = new System.Web.UI.WebControls.BoundField();
            bf21.DataField = "StaTotal";
            bf21.HeaderText = "本周";
            bf21.Visible = true;
            bf21.SortExpression = "StaTotal";
            bf21.HtmlEncode = false;
            bf21.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(bf21);



            TemplateField tf = new TemplateField();
            tf.SortExpression = "kkk";
            MyTemplate mytmp1 = new MyTemplate("kkk");
            tf.HeaderText = "上周";
            tf.ItemTemplate = mytmp1;
            tf.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf);


            TemplateField tf1 = new TemplateField();
            tf1.SortExpression = "doubweekscore";
            MyTemplate mytmp3 = new MyTemplate("doubweekscore");
            tf1.HeaderText = "两周";
            tf1.ItemTemplate = mytmp3;
            tf1.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf1);


            TemplateField tf2 = new TemplateField();
            tf2.SortExpression = "rank";
            MyTemplate mytmp2 = new MyTemplate("rank");
            tf2.HeaderText = "排名";
            // Rank cells get red item text, while the header stays black through HeaderStyle.
            tf2.ItemStyle.ForeColor = System.Drawing.Color.Red;
            tf2.ItemTemplate = mytmp2;
            tf2.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf2);
        }

        /// <summary>
        /// Builds the full ranking layout: visible 学期 and 班级, group 1 items, group 2 items with
        /// 总分1, group 3 items with 总分2, and the four summary columns. It then adds 较好班级, 单双周 and a
        /// 选 column. The columns from 班级 to 排名 follow the same order as the cells built by
        /// TreeViewBindMethod_tongji_header_1.
        /// </summary>
        public void TreeViewBindMethod_tongji_2(GridView gv)
        {
            for (int col = (gv.Columns.Count - 1); col >= 0; col--)
            {
                if (gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                { gv.Columns.RemoveAt(col); }
            }
            System.Drawing.Color color1 = System.Drawing.Color.Black;
            System.Web.UI.WebControls.BoundField bf = new System.Web.UI.WebControls.BoundField();
            bf.DataField = "k";
            bf.HeaderText = "学期";
            // 学期 is visible in this layout, unlike in the two Columns methods.
            bf.Visible = true;
            bf.SortExpression = "k";
            gv.Columns.Add(bf);
            //打印时需此步骤 显示班级名称 
            System.Web.UI.WebControls.BoundField bf1 = new System.Web.UI.WebControls.BoundField();
            bf1.DataField = "k1";
            bf1.HeaderText = "班级";
            bf1.Visible = true;
            bf1.SortExpression = "GraSort,ClaSort";
            bf1.HtmlEncode = false;
            bf1.HeaderStyle.ForeColor = color1;

            gv.Columns.Add(bf1);

            SqlServer sq = new SqlServer("connStr[TORLETOR175_School]");
            System.Data.DataTable dt = sq.DataTable("select * from TORLETOR_Traditional_Table ");
            int checkcount = dt.Rows.Count;
            System.Data.DataTable dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=2");
            int ti_2 = int.Parse(dt_2.Rows[0][0].ToString());

            dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=3");
            int ti_3 = int.Parse(dt_2.Rows[0][0].ToString());
            int i33 = 0;
            int i22 = 0;

            // Three passes over the same rows keep each group together whatever order the table
            // returns. Within a group, the table's row order holds.
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "1")
                {
                    TemplateField tfield = new TemplateField();
                    // Item columns are named and sorted by "Pro" plus the row's first column
                    // value, as in the other builders.
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString();
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                }
            }
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "2")
                {
                    TemplateField tfield = new TemplateField();
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    // Here the header text is cut at "(", unlike the group 1 names.
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString().Split('(')[0];
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                    i22 = i22 + 1;
                    // 总分1 is inserted after the last group 2 item, so it lines up with the 总分1
                    // cell under the header's first group cell.
                    if (i22 == ti_2)
                    {
                        System.Web.UI.WebControls.BoundField bf2 = new System.Web.UI.WebControls.BoundField();
                        bf2.DataField = "StaTotal_1";
                        bf2.HeaderText = "总分1";
                        bf2.Visible = true;
                        bf2.HtmlEncode = false;
                        bf2.SortExpression = "StaTotal_1";
                        bf2.ItemStyle.ForeColor = color1;
                        bf2.HeaderStyle.ForeColor = color1;
                        gv.Columns.Add(bf2);
                    }
                }
            }
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "3")
                {
                    TemplateField tfield = new TemplateField();
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString().Split('(')[0];
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                    i33 = i33 + 1;
                    // 总分2 closes the group 3 block the same way, matching the header's second
                    // group cell.
                    if (i33 == ti_3)
                    {
                        System.Web.UI.WebControls.BoundField bf2 = new System.Web.UI.WebControls.BoundField();
                        bf2.DataField = "StaTotal_2";
                        bf2.HeaderText = "总分2";
                        bf2.Visible = true;
                        bf2.HtmlEncode = false;
                        bf2.SortExpression = "StaTotal_2";
                        bf2.ItemStyle.ForeColor = color1;
                        bf2.HeaderStyle.ForeColor = color1;
                        gv.Columns.Add(bf2);
                    }
                }
            }



            // From here the summary columns are appended in the same order as the header's
            // full-height cells: 本周, 上周, 两周, 排名.
            System.Web.UI.WebControls.BoundField bf21 = new System.Web.UI.WebControls.BoundField();
            bf21.DataField = "StaTotal";
            bf21.HeaderText = "本周";
            bf21.Visible = true;
            bf21.SortExpression = "StaTotal";
            bf21.HtmlEncode = false;
            bf21.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(bf21);

            TemplateField tf = new TemplateField();
            tf.SortExpression = "kkk";
            MyTemplate mytmp1 = new MyTemplate("kkk");
            tf.HeaderText = "上周";
            tf.ItemTemplate = mytmp1;
            tf.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf);


            TemplateField tf1 = new TemplateField();
            tf1.SortExpression = "doubweekscore";
            MyTemplate mytmp3 = new MyTemplate("doubweekscore");
            tf1.HeaderText = "两周";
            tf1.ItemTemplate = mytmp3;
            tf1.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf1);


            // Rank values show in red, while the header text stays black.
            TemplateField tf2 = new TemplateField();
            tf2.SortExpression = "rank";
            MyTemplate mytmp2 = new MyTemplate("rank");
            tf2.HeaderText = "排名";
            tf2.ItemStyle.ForeColor = System.Drawing.Color.Red;
            tf2.ItemTemplate = mytmp2;
            tf2.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf2);

            // 较好班级 uses the MyTemplate4 class over win_cla, not MyTemplate, and shows red cell
            // text.
            TemplateField tf3 = new TemplateField();
            tf3.SortExpression = "win_cla";
            MyTemplate4 mytmp4 = new MyTemplate4("win_cla");
            tf3.HeaderText = "较好班级";
            tf3.ItemStyle.ForeColor = System.Drawing.Color.Red;
            tf3.ItemTemplate = mytmp4;
            tf3.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf3);

            // 单双周 keeps BoundField's default HtmlEncode of true, unlike the other bound columns
            // here, so its value is shown as text.
            System.Web.UI.WebControls.BoundField bf123 = new System.Web.UI.WebControls.BoundField();
            bf123.DataField = "weekstatic";
            bf123.HeaderText = "单双周";
            bf123.Visible = true;
            bf123.SortExpression = "weekstatic";
            gv.Columns.Add(bf123);

            // 选 has no sort expression, so even with sorting on, its header is plain text rather
            // than a sort link. MyTemplate3 is given StaId.
            TemplateField tf123 = new TemplateField();
            MyTemplate3 mytmp5 = new MyTemplate3("StaId");
            tf123.HeaderText = "选";
            tf123.ItemTemplate = mytmp5;
            gv.Columns.Add(tf123);
        }

        /// <summary>
        /// Same layout as TreeViewBindMethod_tongji_2, except that the winner column is headed 优胜班级
        /// and gives win_doubCla to MyTemplate4, and the 选 column gives StaClaId to MyTemplate3.
        /// </summary>
        public void TreeViewBindMethod_tongji_3(GridView gv)
        {
            for (int col = (gv.Columns.Count - 1); col >= 0; col--)
            {
                // Only exact BoundField and TemplateField columns are removed, walking backwards
                // so indexes stay valid.
                if (gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[col].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                { gv.Columns.RemoveAt(col); }
            }
            System.Drawing.Color color1 = System.Drawing.Color.Black;
            System.Web.UI.WebControls.BoundField bf = new System.Web.UI.WebControls.BoundField();
            bf.DataField = "k";
            bf.HeaderText = "学期";
            bf.Visible = true;
            bf.SortExpression = "k";
            gv.Columns.Add(bf);
            //打印时需此步骤 显示班级名称 
            System.Web.UI.WebControls.BoundField bf1 = new System.Web.UI.WebControls.BoundField();
            bf1.DataField = "k1";
            bf1.HeaderText = "班级";
            bf1.Visible = true;
            bf1.SortExpression = "GraSort,ClaSort";
            bf1.HtmlEncode = false;
            bf1.HeaderStyle.ForeColor = color1;

            gv.Columns.Add(bf1);

            SqlServer sq = new SqlServer("connStr[TORLETOR175_School]");
            System.Data.DataTable dt = sq.DataTable("select * from TORLETOR_Traditional_Table ");
            int checkcount = dt.Rows.Count;
            System.Data.DataTable dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=2");
            int ti_2 = int.Parse(dt_2.Rows[0][0].ToString());

            dt_2 = sq.DataTable("select count(TabId) from TORLETOR_Traditional_Table where  TabCheck=3");
            int ti_3 = int.Parse(dt_2.Rows[0][0].ToString());
            int i33 = 0;
            int i22 = 0;

            // Group 1 items come first, as in the header builder, with their full names as header
            // text.
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "1")
                {
                    TemplateField tfield = new TemplateField();
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString();
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                }
            }
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "2")
                {
                    TemplateField tfield = new TemplateField();
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString().Split('(')[0];
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                    i22 = i22 + 1;
                    // As in the other builders, 总分1 appears only when the running count reaches
                    // the separately queried ti_2.
                    if (i22 == ti_2)
                    {
                        System.Web.UI.WebControls.BoundField bf2 = new System.Web.UI.WebControls.BoundField();
                        bf2.DataField = "StaTotal_1";
                        bf2.HeaderText = "总分1";
                        bf2.Visible = true;
                        bf2.HtmlEncode = false;
                        bf2.SortExpression = "StaTotal_1";
                        bf2.ItemStyle.ForeColor = color1;
                        bf2.HeaderStyle.ForeColor = color1;
                        gv.Columns.Add(bf2);
                    }
                }
            }
            for (int i = 0; i < checkcount; i++)
            {
                if (dt.Rows[i]["TabCheck"].ToString() == "3")
                {
                    TemplateField tfield = new TemplateField();
                    tfield.SortExpression = "Pro" + dt.Rows[i].ItemArray[0].ToString() + "";
                    MyTemplate mytmp = new MyTemplate("Pro" + dt.Rows[i].ItemArray[0].ToString() + "");
                    tfield.HeaderText = dt.Rows[i].ItemArray[1].ToString().Split('(')[0];
                    tfield.ItemTemplate = mytmp;
                    tfield.HeaderStyle.ForeColor = color1;
                    gv.Columns.Add(tfield);
                    i33 = i33 + 1;
                    // 总分2 follows the last group 3 item, found by the same exact-count comparison.
                    if (i33 == ti_3)
                    {
                        System.Web.UI.WebControls.BoundField bf2 = new System.Web.UI.WebControls.BoundField();
                        bf2.DataField = "StaTotal_2";
                        bf2.HeaderText = "总分2";
                        bf2.Visible = true;
                        bf2.HtmlEncode = false;
                        bf2.SortExpression = "StaTotal_2";
                        bf2.ItemStyle.ForeColor = color1;
                        bf2.HeaderStyle.ForeColor = color1;
                        gv.Columns.Add(bf2);
                    }
                }
            }



            // 本周 binds StaTotal with encoding off, like the 班级 column.
            System.Web.UI.WebControls.BoundField bf21 = new System.Web.UI.WebControls.BoundField();
            bf21.DataField = "StaTotal";
            bf21.HeaderText = "本周";
            bf21.Visible = true;
            bf21.SortExpression = "StaTotal";
            bf21.HtmlEncode = false;
            bf21.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(bf21);

            // 上周 passes kkk to MyTemplate and sorts by the same name.
            TemplateField tf = new TemplateField();
            tf.SortExpression = "kkk";
            MyTemplate mytmp1 = new MyTemplate("kkk");
            tf.HeaderText = "上周";
            tf.ItemTemplate = mytmp1;
            tf.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf);


            // 两周 passes doubweekscore to MyTemplate and sorts by it.
            TemplateField tf1 = new TemplateField();
            tf1.SortExpression = "doubweekscore";
            MyTemplate mytmp3 = new MyTemplate("doubweekscore");
            tf1.HeaderText = "两周";
            tf1.ItemTemplate = mytmp3;
            tf1.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf1);


            TemplateField tf2 = new TemplateField();
            tf2.SortExpression = "rank";
            MyTemplate mytmp2 = new MyTemplate("rank");
            tf2.HeaderText = "排名";
            tf2.ItemStyle.ForeColor = System.Drawing.Color.Red;
            tf2.ItemTemplate = mytmp2;
            tf2.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf2);


            TemplateField tf3 = new TemplateField();

            tf3.SortExpression = "win_cla";
            // MyTemplate4 is given win_doubCla here. The sort expression set above is win_cla, the
            // same one TreeViewBindMethod_tongji_2 uses.
            MyTemplate4 mytmp4 = new MyTemplate4("win_doubCla");
            tf3.HeaderText = "优胜班级";
            tf3.ItemStyle.ForeColor = System.Drawing.Color.Red;
            tf3.ItemTemplate = mytmp4;
            tf3.HeaderStyle.ForeColor = color1;
            gv.Columns.Add(tf3);

            // 单双周 stays HTML-encoded by default, as in TreeViewBindMethod_tongji_2.
            System.Web.UI.WebControls.BoundField bf123 = new System.Web.UI.WebControls.BoundField();
            bf123.DataField = "weekstatic";
            bf123.HeaderText = "单双周";
            bf123.Visible = true;
            bf123.SortExpression = "weekstatic";
            gv.Columns.Add(bf123);

            TemplateField tf123 = new TemplateField();
            // MyTemplate3 gets StaClaId here, where TreeViewBindMethod_tongji_2 passes StaId. This
            // column has no sort expression either.
            MyTemplate3 mytmp5 = new MyTemplate3("StaClaId");
            tf123.HeaderText = "选";
            tf123.ItemTemplate = mytmp5;
            gv.Columns.Add(tf123);
        }
    }
}
