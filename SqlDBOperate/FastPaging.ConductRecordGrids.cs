/*
 * Rebuilds the columns of ASP.NET GridView controls from a fixed set of columns plus columns read
 * from the N25_Traditional_Field and N25_Traditional_Table tables, using SqlServer on the
 * connection string from Public.connStr("N25175_School"). Each grid method first strips every
 * column whose exact type is BoundField or TemplateField, so a repeated call replaces the columns
 * instead of stacking them. It then appends columns in a set order. The scoring layouts sort table
 * rows into groups by TabCheck value 1, 2 and 3, and put a subtotal column after the last type-2
 * item and after the last type-3 item. TreeViewBindMethod_tongji_header writes a two-row header
 * whose cells follow the same order as the columns of TreeViewBindMethod_tongji.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Web.UI;
using System.Drawing;
namespace SqlDBOperate
{
    public partial class FastPaging
    {

        /// <summary>
        /// Columns come out as: select, term (k), class (k1) and student (k2), then one template
        /// column for each field of the table whose id is in xm, then a date column. When xm is
        /// empty the query is skipped, and only the fixed columns and the date remain.
        /// </summary>
        public void TreeViewBindMethod(GridView gv, string xm)
        {
            // The loop runs backwards so that RemoveAt(i) only shifts columns that were already
            // checked. A forward loop would skip the column that follows each removed one.
            for (int i = gv.Columns.Count - 1; i >= 0; i--)
            {

                // The test compares the exact runtime type name. Only plain BoundField and
                // TemplateField columns are removed. Columns of any other field type, including
                // types derived from these two, stay where they are, and the new columns are
                // appended after them.
                if (gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                {
                    gv.Columns.RemoveAt(i);

                }
            }
            TemplateField bo = new TemplateField();
    
            // The selection template is keyed by the ProId field. TreeViewBindMethod_1 fills the
            // same slot with ChaId.
            MyTemplate2 ms = new MyTemplate2("ProId");
          
            bo.HeaderText = "选";

            bo.ItemTemplate = ms;
            // Widths are percentages of the grid: 1% for the select column, 5% for the term column
            // and 3% for each of the others.
            bo.ItemStyle.Width = Unit.Parse("1%");
            gv.Columns.Add(bo);
            BoundField Checkbox = new BoundField();
            // k, k1 and k2 must exist on the bound data source. A BoundField whose DataField is
            // missing throws when rows are bound.
            Checkbox.DataField = "k";
            Checkbox.HeaderText = "学期";
            
            Checkbox.Visible = true;
            Checkbox.SortExpression = "k";
      
   
            Checkbox.ItemStyle.Width = Unit.Parse("5%");
            gv.Columns.Add(Checkbox);
            BoundField Checkbox1 = new BoundField();
            Checkbox1.DataField = "k1";
            Checkbox1.HeaderText = "班级";
       

            Checkbox1.Visible = true;
            // Sorting on the class column sends the two-key expression GraSort,ClaSort. The
            // sorting handler's data must therefore expose both fields, even though the cell shows
            // k1.
            Checkbox1.SortExpression = "GraSort,ClaSort";
            Checkbox1.ItemStyle.Width = Unit.Parse("3%");
            gv.Columns.Add(Checkbox1);
            BoundField Checkbox2 = new BoundField();
            Checkbox2.DataField = "k2";
            Checkbox2.HeaderText = "学生";
           
            Checkbox2.Visible = true;
            Checkbox2.SortExpression = "k2";
            Checkbox2.ItemStyle.Width = Unit.Parse("3%");
            gv.Columns.Add(Checkbox2);
            if (xm != "")
            {
                int tabId;
                // TryParse leaves tabId at 0 when xm is not a whole number. For example, "abc"
                // does not throw; the query then runs with FieTabId=0.
                int.TryParse(xm, out tabId);
                SqlServer sql2 = new SqlServer(Public.connStr("N25175_School"));
                // Only the parsed int is put into the SQL text. The left join adds each field's
                // table row, and that row supplies the TabType passed to the template.
                DataTable dt1 = sql2.DataTable("select * from N25_Traditional_Field left join N25_Traditional_Table on N25_Traditional_Table.TabId=N25_Traditional_Field.FieTabId where FieTabId=" + tabId + " ");
                int dm = dt1.Rows.Count;

                for (int j = 0; j < dm; j++)
                {
                    if (xm != "")
                    {
                        TemplateField bss1 = new TemplateField();
                        // The sort key takes the first column of the select * row by position. For
                        // example, a row whose value at index 0 is 12 gets "prop12". Changing the
                        // column order of the joined tables changes this key.
                        bss1.SortExpression = "prop" + dt1.Rows[j].ItemArray[0].ToString();

                        // For FieId 12, the template gets the value key "prop12", the companion
                        // key "Reason12" and the joined table's TabType. The header comes from
                        // FieName.
                        MyTemplate_query ms1 = new MyTemplate_query("prop" + dt1.Rows[j]["FieId"].ToString(), dt1.Rows[j]["TabType"].ToString(), "Reason" + dt1.Rows[j]["FieId"].ToString());

                        bss1.HeaderText = dt1.Rows[j]["FieName"].ToString();
               
                        bss1.ItemTemplate = ms1;
                        bss1.ItemStyle.Width = Unit.Parse("3%");
                        gv.Columns.Add(bss1);

                    }
                }
            }
       
               
            

            BoundField Che = new BoundField();
            Che.DataField = "ProDate";
            Che.HeaderText = "日期";
            // The space before the closing brace is part of the output text. With HtmlEncode off,
            // the formatted date is written as it is.
            Che.DataFormatString = "{0:yyyy-MM-dd }";
            Che.HtmlEncode = false;
            Che.SortExpression = "ProDate";
            Che.ItemStyle.Width = Unit.Parse("3%");
            // The date column is always the last column, after any field columns.
            gv.Columns.Add(Che);

        }

        /// <summary>
        /// Builds the same fixed layout as TreeViewBindMethod, but the selection template is keyed
        /// by ChaId and the date comes from ProDate1. The field columns come from every row of the
        /// unfiltered join, not from one table.
        /// </summary>
        public void TreeViewBindMethod_1(GridView gv,string xm)
        {
            for (int i = gv.Columns.Count - 1; i >= 0; i--)
            {

                if (gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                {
                    gv.Columns.RemoveAt(i);

                }
            }
            TemplateField bo = new TemplateField();
      

            // ChaId replaces ProId as the key for the selection template. Every other fixed column
            // matches TreeViewBindMethod.
            MyTemplate2 ms = new MyTemplate2("ChaId");
            bo.HeaderText = "选";

            bo.ItemTemplate = ms;
            bo.ItemStyle.Width = Unit.Parse("1%");
            gv.Columns.Add(bo);
            BoundField Checkbox = new BoundField();
            Checkbox.DataField = "k";
            Checkbox.HeaderText = "学期";


            Checkbox.Visible = true;
            Checkbox.SortExpression = "k";

            Checkbox.ItemStyle.Width = Unit.Parse("5%");
            gv.Columns.Add(Checkbox);
            BoundField Checkbox1 = new BoundField();
            Checkbox1.DataField = "k1";
            Checkbox1.HeaderText = "班级";


            Checkbox1.Visible = true;
            Checkbox1.SortExpression = "GraSort,ClaSort";
            Checkbox1.ItemStyle.Width = Unit.Parse("3%");
            gv.Columns.Add(Checkbox1);
            BoundField Checkbox2 = new BoundField();
            Checkbox2.DataField = "k2";
            Checkbox2.HeaderText = "学生";

            Checkbox2.Visible = true;
            Checkbox2.SortExpression = "k2";
            Checkbox2.ItemStyle.Width = Unit.Parse("3%");
            gv.Columns.Add(Checkbox2);

            // Each call creates its own SqlServer on the N25175_School connection string.
            SqlServer sql2 = new SqlServer(Public.connStr("N25175_School"));
            // With no where clause, every field of every table becomes a column, in the order the
            // query returns them. An empty result leaves only the fixed columns and the date.
            DataTable dt1 = sql2.DataTable("select * from N25_Traditional_Field left join N25_Traditional_Table on N25_Traditional_Table.TabId=N25_Traditional_Field.FieTabId  ");
            int dm = dt1.Rows.Count;

            for (int j = 0; j < dm; j++)
            {
                TemplateField bss1 = new TemplateField();
                // This uses the same positional sort key and the same FieId-based template keys as
                // in TreeViewBindMethod.
                bss1.SortExpression = "prop" + dt1.Rows[j].ItemArray[0].ToString();

                MyTemplate_query ms1 = new MyTemplate_query("prop" + dt1.Rows[j]["FieId"].ToString(), dt1.Rows[j]["TabType"].ToString(), "Reason" + dt1.Rows[j]["FieId"].ToString());

                bss1.HeaderText = dt1.Rows[j]["FieName"].ToString();

                bss1.ItemTemplate = ms1;
                bss1.ItemStyle.Width = Unit.Parse("3%");
                gv.Columns.Add(bss1);
            }
       
                   
            

            BoundField Che = new BoundField();
            // The date here is bound to ProDate1, so the data source needs that field rather than
            // ProDate.
            Che.DataField = "ProDate1";
            Che.HeaderText = "日期";
            Che.DataFormatString = "{0:yyyy-MM-dd }";
            Che.HtmlEncode = false;
            Che.SortExpression = "ProDate1";
            Che.ItemStyle.Width = Unit.Parse("3%");
            gv.Columns.Add(Che);

        }
        /// <summary>
        /// Columns come out as: a selection template keyed by StaId, then term, class and StaDate,
        /// then the item columns of N25_Traditional_Table grouped by TabCheck, with a subtotal
        /// after groups 2 and 3, then StaTotal.
        /// </summary>
        public void TreeViewBindMethod_dell(GridView gv)
        {
            for (int i = gv.Columns.Count - 1; i >= 0; i--)
            {

                if (gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                {
                    gv.Columns.RemoveAt(i);

                }
            }
            TemplateField bo = new TemplateField();
          

            // This layout uses MyTemplate1 for selection, where the other two selection layouts
            // use MyTemplate2.
            MyTemplate1 ms = new MyTemplate1("StaId");
           
          
            bo.HeaderText = "选";
            bo.ItemTemplate = ms;
        
            gv.Columns.Add(bo);
            BoundField Checkbox = new BoundField();
            Checkbox.DataField = "k";
            Checkbox.HeaderText = "学期";
            
            Checkbox.Visible = true;
            Checkbox.SortExpression = "k";
  

            // HtmlEncode is off on these bound columns, so their field values are written without
            // encoding.
            Checkbox.HtmlEncode = false;
            gv.Columns.Add(Checkbox);
            BoundField Checkbox1 = new BoundField();
            Checkbox1.DataField = "k1";
            Checkbox1.HeaderText = "班级";
            
            Checkbox1.Visible = true;
            Checkbox1.SortExpression = "GraSort,ClaSort";

            Checkbox1.HtmlEncode = false;
            gv.Columns.Add(Checkbox1);
            BoundField Che = new BoundField();
            Che.DataField = "StaDate";
            Che.HeaderText = "日期";
            
            Che.Visible = true;
            Che.SortExpression = "StaDate";
            Che.HtmlEncode = false;
            gv.Columns.Add(Che);

            SqlServer sql2 = new SqlServer(Public.connStr("N25175_School"));
            // All item rows are read once and scanned three times. Within each TabCheck group, the
            // columns keep the order of the query's rows.
            DataTable dt1 = sql2.DataTable("select * from N25_Traditional_Table ");
            int dm = dt1.Rows.Count;

            DataTable dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
            // ds holds how many rows have TabCheck 2, and ds1 below holds the count for 3. The
            // loops use these counts to spot the last item of each group. A count query without
            // grouping always returns exactly one row, so Rows[0][0] exists.
            int ds = int.Parse(dt.Rows[0][0].ToString());
            dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
            int ds1 = int.Parse(dt.Rows[0][0].ToString());
            int ds2 = 0;
            int ds3 = 0;

            for (int i1 = 0; i1 < dm; i1++)
            {
                // TabCheck is compared as text. Rows with a value other than 1, 2 or 3 get no
                // column in this method.
                if (dt1.Rows[i1]["TabCheck"].ToString() == "1")
                {
                    TemplateField bss2 = new TemplateField();
                    // Each item column uses "Pro" plus the row's first column as both its sort key
                    // and its template key. The header comes from the row's second column. For
                    // example, a row starting (5, name) gives Pro5.
                    bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                   
                    MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
                   
                    bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString();
                 
                    bss2.ItemTemplate = ms1;
                    gv.Columns.Add(bss2);

                }
            }

            for (int i1 = 0; i1 < dm; i1++)
            {
                if (dt1.Rows[i1]["TabCheck"].ToString() == "2")
                {
                    TemplateField bss2 = new TemplateField();
                    bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                    
                    MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
            
                    bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString();
                 
                    bss2.ItemTemplate = ms1;
                    gv.Columns.Add(bss2);
                    // ds2 counts the type-2 columns added so far.
                    ds2++;
                    // When ds2 reaches ds, StaTotal_1 goes right after the last type-2 column.
                    // Example: with ds = 3, the order is item, item, item, StaTotal_1. With no
                    // type-2 rows, ds is 0 and StaTotal_1 is never added.
                    if (ds2 == ds)
                    {
                    
                        BoundField Che1 = new BoundField();
                        Che1.DataField = "StaTotal_1";
                        Che1.HeaderText = "总分1";
                      
                        Che1.Visible = true;
                        Che1.HtmlEncode = false;
                        Che1.SortExpression = "StaTotal_1";
                        gv.Columns.Add(Che1);
                    }
                }
            }
            for (int i1 = 0; i1 < dm; i1++)
            {
                if (dt1.Rows[i1]["TabCheck"].ToString() == "3")
                {
                    TemplateField bss2 = new TemplateField();
                    bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                    
                    MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
            
                    bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString();
            
                    bss2.ItemTemplate = ms1;
                    gv.Columns.Add(bss2);
                    ds3++;
                    // StaTotal_2 is placed the same way, right after the last type-3 item column,
                    // using ds3 against ds1.
                    if (ds3 == ds1)
                    {
                       
                        BoundField Che1 = new BoundField();
                        Che1.DataField = "StaTotal_2";
                        Che1.HeaderText = "总分2";
                    
                        Che1.Visible = true;
                        Che1.HtmlEncode = false;
                        Che1.SortExpression = "StaTotal_2";

                        gv.Columns.Add(Che1);
                    }
                }
            }
            
            // The overall StaTotal column comes after both subtotals.
            BoundField Che12 = new BoundField();
            Che12.DataField = "StaTotal";
            Che12.HeaderText = "总分";
            Che12.SortExpression = "StaTotal";
            Che12.HtmlEncode = false;
          
            Che12.Visible = true;
            gv.Columns.Add(Che12);
        }

        /// <summary>
        /// Builds the statistics layout, which has no select or date column. Columns come out as:
        /// term and class, then the grouped item columns with subtotals as in
        /// TreeViewBindMethod_dell, then StaTotal and the template columns kkk, doubweekscore and
        /// rank. The header built by TreeViewBindMethod_tongji_header follows this order.
        /// </summary>
        public void TreeViewBindMethod_tongji(GridView gv)
        {
            for (int i = gv.Columns.Count - 1; i >= 0; i--)
            {

                if (gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                {
                    gv.Columns.RemoveAt(i);

                }
            }
         
                // Term and class are the first two columns. They line up with the first two cells,
                // both with rowspan 2, in TreeViewBindMethod_tongji_header.
                BoundField Checkbox = new BoundField();
                Checkbox.DataField = "k";
                Checkbox.HeaderText = "学期";

                Checkbox.Visible = true;
                Checkbox.SortExpression = "k";


                Checkbox.HtmlEncode = false;
                gv.Columns.Add(Checkbox);
                BoundField Checkbox1 = new BoundField();
                Checkbox1.DataField = "k1";
                Checkbox1.HeaderText = "班级";

                Checkbox1.Visible = true;
                Checkbox1.SortExpression = "GraSort,ClaSort";

                Checkbox1.HtmlEncode = false;
                gv.Columns.Add(Checkbox1);
           

                SqlServer sql2 = new SqlServer(Public.connStr("N25175_School"));
                DataTable dt1 = sql2.DataTable("select * from N25_Traditional_Table ");
                int dm = dt1.Rows.Count;

                // These group counts work exactly as in TreeViewBindMethod_dell: each one marks
                // the item after which a subtotal column is added.
                DataTable dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                int ds = int.Parse(dt.Rows[0][0].ToString());
                dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                int ds1 = int.Parse(dt.Rows[0][0].ToString());
                int ds2 = 0;
                int ds3 = 0;

                for (int i1 = 0; i1 < dm; i1++)
                {
                    // Type-1 items come first. In the custom header they are the single cells with
                    // rowspan 2 that follow class.
                    if (dt1.Rows[i1]["TabCheck"].ToString() == "1")
                    {
                        TemplateField bss2 = new TemplateField();
                        bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();

                        MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());

                        bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString();

                        bss2.ItemTemplate = ms1;
                        gv.Columns.Add(bss2);

                    }
                }

                for (int i1 = 0; i1 < dm; i1++)
                {
                    // Type-2 items, followed by StaTotal_1, fill the columns under the first
                    // colspan group cell of the custom header.
                    if (dt1.Rows[i1]["TabCheck"].ToString() == "2")
                    {
                        TemplateField bss2 = new TemplateField();
                        bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                       
                        MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
                       
                        bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString();
                    
                        bss2.ItemTemplate = ms1;
                        gv.Columns.Add(bss2);
                        ds2++;
                        if (ds2 == ds)
                        {
                    
                            BoundField Che1 = new BoundField();
                            Che1.DataField = "StaTotal_1";
                            Che1.HeaderText = "总分1";
                     
                            Che1.Visible = true;
                            Che1.HtmlEncode = false;
                            Che1.SortExpression = "StaTotal_1";
                            gv.Columns.Add(Che1);
                        }
                    }
                }
                for (int i1 = 0; i1 < dm; i1++)
                {
                    // Type-3 items, followed by StaTotal_2, fill the columns under the second
                    // colspan group cell.
                    if (dt1.Rows[i1]["TabCheck"].ToString() == "3")
                    {
                        TemplateField bss2 = new TemplateField();
                        bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                    
                        MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
                
                        bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString();
                 
                        bss2.ItemTemplate = ms1;
                        gv.Columns.Add(bss2);
                        ds3++;
                        if (ds3 == ds1)
                        {
                       
                            BoundField Che1 = new BoundField();
                            Che1.DataField = "StaTotal_2";
                            Che1.HeaderText = "总分2";

                            Che1.Visible = true;
                            Che1.HtmlEncode = false;
                            Che1.SortExpression = "StaTotal_2";

                            gv.Columns.Add(Che1);
                        }
                    }
                }

           
                    
                    // These four trailing columns match, in the same order, the last four
                    // first-row cells that TreeViewBindMethod_tongji_header adds.
                    BoundField Che12 = new BoundField();
                    Che12.DataField = "StaTotal";
                    Che12.HeaderText = "本周总分";
                    Che12.Visible = true;
                    Che12.HtmlEncode = false;
                    Che12.SortExpression = "StaTotal";
                   
                    gv.Columns.Add(Che12);
                    // kkk, doubweekscore and rank are template columns. Their cells are filled
                    // through MyTemplate with those keys rather than through a DataField, yet the
                    // same names are still sent as sort expressions.
                    TemplateField bss21 = new TemplateField();
                   
                    bss21.SortExpression = "kkk";
                  
                    MyTemplate ms11 = new MyTemplate("kkk");
                    
                    bss21.HeaderText = "上周总分";
                    
                    bss21.ItemTemplate = ms11;
                   
                    gv.Columns.Add(bss21);

                    TemplateField bss211 = new TemplateField();
                
                    bss211.SortExpression = "doubweekscore";
                
                    MyTemplate ms111 = new MyTemplate("doubweekscore");
                
                    bss211.HeaderText = "两周总分";
                   
                    bss211.ItemTemplate = ms111;
           
                    gv.Columns.Add(bss211);
                    TemplateField bss2211 = new TemplateField();
                    
                    bss2211.SortExpression = "rank";
                    
                    MyTemplate ms1111 = new MyTemplate("rank");
                  
                    bss2211.HeaderText = "年级排名";
                    // Only the rank column's item cells are colored red.
                    bss2211.ItemStyle.ForeColor = Color.Red;
                    bss2211.ItemTemplate = ms1111;
                 
                    gv.Columns.Add(bss2211);
        }

        /// <summary>
        /// Replaces the cells of a header row with a two-level header for the
        /// TreeViewBindMethod_tongji layout. Cells that span both levels get rowspan 2. The type-2
        /// and type-3 groups each get a first-level cell with a colspan. Their item names and
        /// subtotals go into a second row, which is opened by markup in the last first-row cell.
        /// </summary>
        public void TreeViewBindMethod_tongji_header(TableCellCollection tcheader)
        {
            SqlServer sql2 = new SqlServer(Public.connStr("N25175_School"));
            DataTable dt1 = sql2.DataTable("select * from N25_Traditional_Table  ");
            int dm = dt1.Rows.Count;

            DataTable dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
            int ds = int.Parse(dt.Rows[0][0].ToString());
            dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
            int ds1 = int.Parse(dt.Rows[0][0].ToString());

            // ds0 is the number of type-1 rows. It is compared with the running count below, but
            // both branches build the same cell.
            dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
            int ds0 = int.Parse(dt.Rows[0][0].ToString());

            int ds2 = 0;
            int ds3 = 0;


            int ds10001 = 0;
            int ds10002 = 0;
            int ds10003 = 0;

            // Clearing first replaces every cell the grid created for its columns with the cells
            // built here.
            tcheader.Clear();
            tcheader.Add(new TableHeaderCell());
            tcheader[0].Attributes.Add("rowspan", "2");
            tcheader[0].Text = "学期";
            tcheader.Add(new TableHeaderCell());
            tcheader[1].Attributes.Add("rowspan", "2");
           
            tcheader[1].Text = "班级";
            tcheader[1].Attributes.Add("align", "center");
            // ds100031 tracks the index of the most recently added cell. It starts at 1 for the
            // class cell and is raised before each Add, so tcheader[ds100031] always refers to the
            // cell just added.
            int ds100031 = 1;
            for (int i11 = 0; i11 < dm; i11++)
            {
                if (dt1.Rows[i11]["TabCheck"].ToString() == "1")
                {
                    ds10001++;
                    ds100031++;
                    // Each type-1 item gets a cell spanning both header rows. Its text is the
                    // row's second column, the same text used for the column header.
                    if (ds10001 == ds0)
                    {
                      
                        tcheader.Add(new TableHeaderCell());
                        tcheader[ds100031].Attributes.Add("rowspan", "2");
                        tcheader[ds100031].Text = dt1.Rows[i11][1].ToString();
                        tcheader[ds100031].Attributes.Add("align", "center");
                    }
                    else
                    {
                       
                        tcheader.Add(new TableHeaderCell());
                        tcheader[ds100031].Attributes.Add("rowspan", "2");
                        tcheader[ds100031].Text = dt1.Rows[i11][1].ToString();
                        tcheader[ds100031].Attributes.Add("align", "center");
                    }
                }
                else if (dt1.Rows[i11]["TabCheck"].ToString() == "2")
                {
                    // Type-2 and type-3 rows are only counted here. Their cells are added to the
                    // second header row further down.
                    ds10002++;
                }
                else if (dt1.Rows[i11]["TabCheck"].ToString() == "3")
                {
                    ds10003++;
                }
            }

            // Each group spans one column more than its item count, to cover its subtotal. For
            // example, 4 type-2 items give colspan 5: 4 items plus 总分1.
            ds10002 = ds10002 + 1;
            ds10003 = ds10003 + 1;

            // Example: with 2 type-1, 3 type-2 and 2 type-3 items, the first row holds cells 0 to
            // 9. These are term, class, 2 items, groups spanning 4 and 3, and the four totals. The
            // second row then holds cells 10 to 16.
            ds100031 = ds100031 + 1;
            tcheader.Add(new TableHeaderCell());
            tcheader[ds100031].Attributes.Add("colspan", ds10002.ToString());
            // The indexer sets align here, while the other cells use Attributes.Add. Both leave
            // one align attribute on a new cell.
            tcheader[ds100031].Attributes["align"] = "center";
            tcheader[ds100031].Text = "年级组常规检查60%";
            // Only the first group cell gets a fixed height style. It sets the height of the first
            // header row.
            tcheader[ds100031].Attributes.Add("style", "height:20px;");




            ds100031++;
            tcheader.Add(new TableHeaderCell());
            tcheader[ds100031].Attributes.Add("colspan", ds10003.ToString());
            tcheader[ds100031].Attributes.Add("align", "center");
            // 学生处抽查40% heads the type-3 items and 总分2 in the second row.
            tcheader[ds100031].Text = "学生处抽查40%";



            ds100031++;
            tcheader.Add(new TableHeaderCell());
            
            tcheader[ds100031].Attributes.Add("rowspan", "2");
            // 本周总分, 上周总分, 两周总分 and 年级排名 each span both rows. They sit above the StaTotal, kkk,
            // doubweekscore and rank columns.
            tcheader[ds100031].Text = "本周总分";

            ds100031 = ds100031 + 1;
            tcheader.Add(new TableHeaderCell());
            
            tcheader[ds100031].Attributes.Add("rowspan", "2");
            tcheader[ds100031].Attributes.Add("align", "center");
            tcheader[ds100031].Text = "上周总分";

                 

            ds100031++;
            tcheader.Add(new TableHeaderCell());
          
            tcheader[ds100031].Attributes.Add("rowspan", "2");
            tcheader[ds100031].Text = "两周总分";



            ds100031++;
            tcheader.Add(new TableHeaderCell());
           
            tcheader[ds100031].Attributes.Add("rowspan", "2");
            // This last first-row cell's text ends with markup that closes the cell and the first
            // header row and opens a new row. Text is not encoded, so every cell added after this
            // one renders in the second header row.
            tcheader[ds100031].Text = "年级排名</th></tr><tr>";

            // Second-row cells follow the column order of TreeViewBindMethod_tongji: type-2 names,
            // then 总分1, then type-3 names, then 总分2. This places them under the two group cells
            // above.
            for (int i1 = 0; i1 < dm; i1++)
            {
                if (dt1.Rows[i1]["TabCheck"].ToString() == "2")
                {
                    ds2++;
                    ds100031++;
                    tcheader.Add(new TableHeaderCell());
                    tcheader[ds100031].Text = dt1.Rows[i1][1].ToString();
                    // The subtotal cell is added right after the last type-2 name, matching where
                    // StaTotal_1 sits among the grid columns.
                    if (ds == ds2)
                    {
                        ds100031++;
                        tcheader.Add(new TableHeaderCell());
                       
                        tcheader[ds100031].Text = "总分1";

                    }
                }
            }

            for (int i1 = 0; i1 < dm; i1++)
            {
                if (dt1.Rows[i1]["TabCheck"].ToString() == "3")
                {
                    ds3++;
                    ds100031++;
                    tcheader.Add(new TableHeaderCell());

                    tcheader[ds100031].Text = dt1.Rows[i1][1].ToString();
                    // 总分2 follows the last type-3 name in the same way, so the second row ends
                    // with it.
                    if (ds1 == ds3)
                    {
                        ds100031++;
                        tcheader.Add(new TableHeaderCell());
                       

                        tcheader[ds100031].Text = "总分2";

                    }
                }
            }

           

        }


        /// <summary>
        /// Uses the same column order as TreeViewBindMethod_tongji, with four differences. The term
        /// column is hidden. Headers are drawn in one color. Type-2 and type-3 headers are cut
        /// short. The trailing columns use the short titles 本周, 上周, 两周 and 排名.
        /// </summary>
        public void TreeViewBindMethod_tongji_1(GridView gv)
        {
            for (int i = gv.Columns.Count - 1; i >= 0; i--)
            {

                if (gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.BoundField" || gv.Columns[i].GetType().FullName.ToString() == "System.Web.UI.WebControls.TemplateField")
                {
                    gv.Columns.RemoveAt(i);

                }
            }

            // One color is applied to each header set below and to the subtotal item cells.
            // Changing it here restyles all of them together.
            Color gridview_text = Color.Black;
            BoundField Checkbox = new BoundField();
            Checkbox.DataField = "k";
            Checkbox.HeaderText = "学期";
            
            // The term column is added but hidden. It still holds index 0 in Columns, so the later
            // columns keep the same positions as in TreeViewBindMethod_tongji.
            Checkbox.Visible = false;
            Checkbox.SortExpression = "k";

            gv.Columns.Add(Checkbox);
            BoundField Checkbox1 = new BoundField();
            Checkbox1.DataField = "k1";
            Checkbox1.HeaderText = "班级";
         

            Checkbox1.Visible = true;
            Checkbox1.SortExpression = "GraSort,ClaSort";

            Checkbox1.HtmlEncode = false;
            Checkbox1.HeaderStyle.ForeColor = gridview_text;
            gv.Columns.Add(Checkbox1);


            SqlServer sql2 = new SqlServer(Public.connStr("N25175_School"));
            DataTable dt1 = sql2.DataTable("select * from N25_Traditional_Table ");
            int dm = dt1.Rows.Count;

            DataTable dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
            int ds = int.Parse(dt.Rows[0][0].ToString());
            dt = sql2.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
            int ds1 = int.Parse(dt.Rows[0][0].ToString());
            int ds2 = 0;
            int ds3 = 0;

            for (int i1 = 0; i1 < dm; i1++)
            {
                // Type-1 headers keep the full name from the second column. Only type-2 and type-3
                // names are cut below.
                if (dt1.Rows[i1]["TabCheck"].ToString() == "1")
                {
                    TemplateField bss2 = new TemplateField();
                    bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                       
                    MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
                       
                    bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString();
                     
                    bss2.ItemTemplate = ms1;
                    bss2.HeaderStyle.ForeColor = gridview_text;
                    gv.Columns.Add(bss2);

                }
            }

            for (int i1 = 0; i1 < dm; i1++)
            {
                if (dt1.Rows[i1]["TabCheck"].ToString() == "2")
                {
                    TemplateField bss2 = new TemplateField();
                    bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                       
                    MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
                
                    // The header keeps only the text of a type-2 item name before its first "(".
                    bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString().Split('(')[0];
                     
                    bss2.ItemTemplate = ms1;
                    bss2.HeaderStyle.ForeColor = gridview_text;
                    gv.Columns.Add(bss2);
                    ds2++;
                    if (ds2 == ds)
                    {
                    
                        BoundField Che1 = new BoundField();
                        Che1.DataField = "StaTotal_1";
                        Che1.HeaderText = "总分1";
                    
                        Che1.Visible = true;
                        Che1.HtmlEncode = false;
                        Che1.SortExpression = "StaTotal_1";
                        // The subtotal columns also color their item cells, unlike the item
                        // columns, which color only their headers.
                        Che1.ItemStyle.ForeColor = gridview_text;
                        Che1.HeaderStyle.ForeColor = gridview_text;
                        gv.Columns.Add(Che1);
                    }
                }
            }
            for (int i1 = 0; i1 < dm; i1++)
            {
                if (dt1.Rows[i1]["TabCheck"].ToString() == "3")
                {
                    TemplateField bss2 = new TemplateField();
                    bss2.SortExpression = "Pro" + dt1.Rows[i1].ItemArray[0].ToString();
                
                    MyTemplate ms1 = new MyTemplate("Pro" + dt1.Rows[i1].ItemArray[0].ToString());
                
                    // Type-3 item names are cut at "(" the same way.
                    bss2.HeaderText = dt1.Rows[i1].ItemArray[1].ToString().Split('(')[0];
                   
                    bss2.ItemTemplate = ms1;
                    bss2.HeaderStyle.ForeColor = gridview_text;
                    gv.Columns.Add(bss2);
                    ds3++;
                    if (ds3 == ds1)
                    {
                   
                        BoundField Che1 = new BoundField();
                        Che1.DataField = "StaTotal_2";
                        Che1.HeaderText = "总分2";
                   
                        Che1.Visible = true;
                        Che1.HtmlEncode = false;
                        Che1.SortExpression = "StaTotal_2";
                        Che1.ItemStyle.ForeColor = gridview_text;
                        Che1.HeaderStyle.ForeColor = gridview_text;
                        gv.Columns.Add(Che1);
                    }
                }
            }

            // StaTotal, kkk, doubweekscore and rank end the grid, as in TreeViewBindMethod_tongji,
            // but with shorter header text.
            BoundField Che12 = new BoundField();
            Che12.DataField = "StaTotal";
            Che12.HeaderText = "本周";
            Che12.Visible = true;
            Che12.SortExpression = "StaTotal";
            Che12.HtmlEncode = false;
            Che12.HeaderStyle.ForeColor = gridview_text;
            gv.Columns.Add(Che12);
            TemplateField bss21 = new TemplateField();
                   
            bss21.SortExpression = "kkk";
                  
            MyTemplate ms11 = new MyTemplate("kkk");
                    
            bss21.HeaderText = "上周";
                    
            bss21.ItemTemplate = ms11;
            bss21.HeaderStyle.ForeColor = gridview_text;
            gv.Columns.Add(bss21);

            TemplateField bss211 = new TemplateField();
                
            bss211.SortExpression = "doubweekscore";
                
            MyTemplate ms111 = new MyTemplate("doubweekscore");
                
            bss211.HeaderText = "两周";
                   
            bss211.ItemTemplate = ms111;
            bss211.HeaderStyle.ForeColor = gridview_text;
            gv.Columns.Add(bss211);
            TemplateField bss2211 = new TemplateField();
                    
            bss2211.SortExpression = "rank";
                    
            MyTemplate ms1111 = new MyTemplate("rank");
                  
            bss2211.HeaderText = "排名";
            // Rank item cells are red, while the rank header uses the shared header color.
            bss2211.ItemStyle.ForeColor = Color.Red;
            bss2211.ItemTemplate = ms1111;
            bss2211.HeaderStyle.ForeColor = gridview_text;
            gv.Columns.Add(bss2211);
        }
    }
}
