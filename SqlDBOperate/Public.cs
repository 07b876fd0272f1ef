namespace SqlDBOperate
{
    public class Public
    {
        /// <summary>
        /// The appSettings key of a database, as SqlServer takes it: "N25175_School" gives
        /// "connStr[N25175_School]".
        /// </summary>
        public static string connStr(string name)
        {
            return "connStr[" + name + "]";
        }
    }
}
