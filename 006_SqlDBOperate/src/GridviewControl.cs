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

        public static void GridViewDataBind(GridView gridView, DataTable table)
        {
            ResetGridView(gridView);
            gridView.DataSource = table;
            gridView.DataBind();
        }
    }
}
