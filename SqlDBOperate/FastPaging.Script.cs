using System;
using System.Data;
using System.Web.UI;

namespace SqlDBOperate
{
    public partial class FastPaging
    {
        /// <summary>
        /// Marks appended to the header of the column the grid is sorted by, and stripped again
        /// before the next sort.
        /// </summary>
        public static string ImgUp = " ▲";
        public static string ImgDown = " ▼";

        /// <summary>
        /// Runs the script in the browser once the (asynchronous) postback of the panel is back.
        /// </summary>
        public static void ExeScript(Page page, UpdatePanel panel, string script)
        {
            ScriptManager.RegisterStartupScript(panel, typeof(UpdatePanel), Guid.NewGuid().ToString(), script, true);
        }

        /// <summary>
        /// The value the count query returns, as text.
        /// </summary>
        public string GetrecordCount(string countSql)
        {
            DataSet ds = SqlHelper.ExecuteDataset(ConnString, CommandType.Text, countSql);
            return ds.Tables[0].Rows[0][0].ToString();
        }
    }
}
