namespace SqlDBOperate
{
    public class utils
    {
        public static bool IsInt32(string value)
        {
            int number;
            return int.TryParse(value, out number);
        }

        /// <summary>
        /// The value made safe to paste between single quotes in SQL.
        /// </summary>
        public static string CheckStr(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
