namespace SqlDBOperate
{
    public class PagingHelper
    {
        /// <summary>
        /// The rows of one page (pageIndex counts from 1; past the last page gives the last page)
        /// of selectSql, which has no ORDER BY, ordered by orderBy such as "Col DESC".
        /// </summary>
        public static string CreatePagingSql(int recordCount, int pageSize, int pageIndex, string selectSql, string orderBy)
        {
            int pageCount = recordCount <= 0 ? 1 : (recordCount + pageSize - 1) / pageSize;
            if (pageIndex > pageCount) pageIndex = pageCount;
            if (pageIndex < 1) pageIndex = 1;
            int first = (pageIndex - 1) * pageSize + 1;
            int last = pageIndex * pageSize;
            return "select * from (select row_number() over (order by " + orderBy + ") as RowNumber, * from (" + selectSql
                + ") as PagedSource) as PagedRows where RowNumber between " + first + " and " + last + " order by RowNumber";
        }
    }
}
