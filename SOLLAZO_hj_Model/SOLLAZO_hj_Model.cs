/*
 * Only auto-properties, with no checks or behaviour, so an int left unset stays 0, a string null
 * and a DateTime DateTime.MinValue until whatever fills the model sets it.
 */
using System;

// The model classes the JalbeLio data classes fill and the pages hand to them: one class per
// table, a property per column.
namespace SOLLAZO_hj_Model
{
    public class N25_Basic_Class
    {
        public int ClaId { get; set; }
        /// <summary>
        /// ClaGraId holds the grade key that the weekly statistics query in N25Traditional matches
        /// against its GraId argument when it joins the class table.
        /// </summary>
        public int ClaGraId { get; set; }
        public int ClaSort { get; set; }
        public string ClaName { get; set; }
        public string ClaCode { get; set; }
        /// <summary>
        /// DateTime is not nullable here, so code filling a model from a row with a NULL date has
        /// to choose a value or fail.
        /// </summary>
        public DateTime ClaDate { get; set; }
    }

    public class N25_Basic_Department
    {
        public int DepId { get; set; }
        public int DepSort { get; set; }
        public string DepName { get; set; }
        public DateTime DepDate { get; set; }
    }

    public class N25_Basic_Grade
    {
        public int GraId { get; set; }
        public int GraSort { get; set; }
        public string GraName { get; set; }
        public DateTime GraDate { get; set; }
    }

    public class N25_Basic_Term
    {
        public int TerId { get; set; }
        public int TerYeaId { get; set; }
        /// <summary>
        /// TerIsLock and TerNow are plain ints; nothing in the model restricts them to 0 or 1.
        /// </summary>
        public int TerIsLock { get; set; }
        public int TerSort { get; set; }
        public int TerNow { get; set; }
        public string TerName { get; set; }
        public DateTime TerDate { get; set; }
    }

    public class N25_Basic_Year
    {
        public int YeaId { get; set; }
        public int YeaIsLock { get; set; }
        public int YeaSort { get; set; }
        public string YeaName { get; set; }
        public DateTime YeaDate { get; set; }
    }

    public class N25_DengJi
    {
        public int Did { get; set; }
        public string DJ_Name { get; set; }
        public DateTime DJ_Date { get; set; }
    }

    public class N25_JiBie
    {
        public int Jid { get; set; }
        public string JB_Name { get; set; }
        public DateTime JB_Date { get; set; }
    }

    public class N25_Type
    {
        public int Lid { get; set; }
        public string LB_Name { get; set; }
        public DateTime LB_Date { get; set; }
    }

    public class N25_Teachar_Basic
    {
        public int TeaId { get; set; }
        public int Tea_Dep { get; set; }
        public int Tea_type { get; set; }
        public string TeaName { get; set; }
        public string Teapwd { get; set; }
        public string TeaItemNO { get; set; }
        public string TeaEmail { get; set; }
    }

    public class N25_HuoJiang
    {
        /// <summary>
        /// Like every class here it holds only ints, strings and DateTimes, with no references to
        /// other model objects, so any matching of ids across classes is done by the caller.
        /// </summary>
        public int HJ_id { get; set; }
        public int HJ_Teaid { get; set; }
        public int HJ_Dep { get; set; }
        public int HJ_Typeid { get; set; }
        public int HJ_JBid { get; set; }
        public int HJ_DJid { get; set; }
        public int HJ_Check { get; set; }
        public int HJ_Terid { get; set; }
        public string HJ_Name { get; set; }
        public string HJ_from { get; set; }
        public string HJ_BK { get; set; }
        public DateTime HJ_Time { get; set; }
        public DateTime HJ_date { get; set; }
    }
}
