using System.Data;
using System.Web.UI.WebControls;

namespace SqlDBOperate
{
    public class GridviewControl
    {
        /// <summary>
        /// An empty result still shows the header and one "no data" row.
        /// </summary>
        public static void ResetGridView(GridView gridView)
        {
            gridView.ShowHeaderWhenEmpty = true;
            gridView.EmptyDataText = "没有数据";
        }

        /// <summary>
        /// Binds the table; the pages call ResetGridView first, on every load.
        /// </summary>
        public static void GridViewDataBind(GridView gridView, DataTable table)
        {
            gridView.DataSource = table;
            gridView.DataBind();
        }
    }
}
