/*
 * One N25_Mental_Table row, a property per column, as the GetModel of DB_DLL fills it.
 */
namespace DB_Model
{
    public class N25_Mental_Table
    {
        public int TabId { get; set; }
        public string TabName { get; set; }
        public string Tabstatic { get; set; }
        public string Tabzhidaoyu { get; set; }
        public int Tabcktime { get; set; }
    }
}
