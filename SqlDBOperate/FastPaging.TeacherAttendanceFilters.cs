/*
 * Builds SQL WHERE-clause strings from search-form values for course pre-selection, preset
 * classes, absence records, teaching records, student course choices and a field-driven property
 * query. Each builder passes its text inputs through the instance method CleanSQL and appends an "
 * And col='value'" fragment for each non-empty result. Then `Substring(4)` drops the first four
 * characters, the leading " And" or " and", and the string is prefixed with " Where". Some
 * builders also add a fixed scope condition, either the homeroom teacher's classes or PreTeaNo,
 * that is present even with no filters; the two tally builders always append a GROUP BY. Grade
 * positions are normalised by ToSqlInt and grade or teacher ids by EscapeSqlText before
 * concatenation.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;

namespace SqlDBOperate
{
public partial class FastPaging
{
    /// <summary>
    /// Scopes pre-selection rows to the classes a homeroom teacher leads in term t1, with optional
    /// filters on term, class, student, course id, theme and a selection-state flag. The state
    /// check reads one character of sel_CHk per grade: `right(left(sel_CHk,n),1)` is the nth
    /// character. For example, with gr1 = "3" and sel_CHk = "0190", `left` gives "019" and `right`
    /// gives "9". A row matches when its GraID equals gread k and the character at position gr k
    /// passes the test for that k.
    /// </summary>
    public static string GetSqlString_Student_Selected_class_serch_maintea(string t1, string t2, string t3, string t4, string t5, string t6, string gr1, string gr2, string gr3, string gread1, string gread2, string gread3, string teaid)//高三预选课并且班主任查找学生
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        // The positions go into `left()` as bare numbers, so each one is reduced to an integer
        // string. Any non-integer becomes "0", which makes `left()` return an empty string that no
        // single-character test equals. Grade ids and the teacher id are quote-escaped because
        // they sit inside '...' literals.
        gr1 = ToSqlInt(gr1);
        gr2 = ToSqlInt(gr2);
        gr3 = ToSqlInt(gr3);
        gread1 = EscapeSqlText(gread1);
        gread2 = EscapeSqlText(gread2);
        gread3 = EscapeSqlText(gread3);
        teaid = EscapeSqlText(teaid);
        // fenye exists only to reach the instance method CleanSQL; the cleaned value replaces str
        // for each filter in turn.
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelClaId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelStuId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreCouId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        // This test compares against the dropdown placeholder text instead of the empty string. So
        // a cleaned empty theme still adds `PreTheme like '%%'`, which matches any non-null theme.
        if (str != "请选择...")
        {
            strWhere = strWhere + " And PreTheme like'%" + str.ToString() + "%'";

        }
        // t6 selects the state test: "" or "00" adds nothing, "0" requires the character '0', "e"
        // requires a character other than '0' and '9', and "9" requires '9'. Any other value adds
        // no condition.
        str = fenye.CleanSQL(t6); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            if (str != "00")
            {
                if (str == "0")
                {
                    strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + str + "'   ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)='" + str + "'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)='" + str + "'  ))";
                }
                else if (str == "e")
                {
                    // For "e" each grade branch carries two inequality tests on the same position.
                    // A row whose sel_CHk is too short gives an empty character, which differs
                    // from both '0' and '9' and so passes.
                    strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)!='0' and right(left(sel_CHk," + gr1 + "),1)!='9'    ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)!='0' and right(left(sel_CHk," + gr2 + "),1)!='9'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)!='0' and  right(left(sel_CHk," + gr3 + "),1)!='9'  ))";
                }
                else if (str == "9")
                {
                    strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + str + "'   ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)='" + str + "'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)='" + str + "'  ))";
                }
            }
        }
        if (strWhere != "")
        {
            // Substring(4) removes the leading " And" (or " and " from the state fragment, which
            // leaves harmless extra spaces). The scope subquery uses t1 escaped directly rather
            // than the CleanSQL result, so an empty t1 compares RenKeTerId to ''.
            strWhere = " Where" + strWhere.Substring(4) + " and SelClaId in(select  distinct renkeclaid from  N25_Teachar_Renke where   RenKeMainTeaId='" + teaid + "' and N25_Teachar_Renke.RenKeTerId='" + EscapeSqlText(t1) + "' )"; //截去开头的“ And”
        }
        else
        {
            // With no filters only the scope condition is returned, so this method never yields an
            // empty string.
            strWhere = " Where  SelClaId in(select  distinct renkeclaid from  N25_Teachar_Renke where   RenKeMainTeaId='" + teaid + "' and N25_Teachar_Renke.RenKeTerId='" + EscapeSqlText(t1) + "' )"; 
        }
        return strWhere;
    }

    /// <summary>
    /// Same filters and selection-state modes as the homeroom variant, but rows are restricted by
    /// PreTeaNo equal to the escaped teacher id instead of by a class subquery.
    /// </summary>
    public static string GetSqlString_Student_Selected_class_serch_tea(string t1, string t2, string t3, string t4, string t5, string t6, string gr1, string gr2, string gr3, string gread1, string gread2, string gread3, string teaid)//高三预选课单科老师查找学生
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        gr1 = ToSqlInt(gr1);
        gr2 = ToSqlInt(gr2);
        gr3 = ToSqlInt(gr3);
        gread1 = EscapeSqlText(gread1);
        gread2 = EscapeSqlText(gread2);
        gread3 = EscapeSqlText(gread3);
        teaid = EscapeSqlText(teaid);
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
       
        if (str != "")
        {
            strWhere = strWhere + " And SelClaId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelStuId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreCouId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        if (str != "请选择...")
        {
            strWhere = strWhere + " And PreTheme like'%" + str.ToString() + "%'";

        }
        str = fenye.CleanSQL(t6); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            if (str != "00")
            {
                if (str == "0")
                {
                    strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + str + "'   ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)='" + str + "'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)='" + str + "'  ))";
                }
                else if (str == "e")
                {
                    strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)!='0' and right(left(sel_CHk," + gr1 + "),1)!='9'    ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)!='0' and right(left(sel_CHk," + gr2 + "),1)!='9'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)!='0' and  right(left(sel_CHk," + gr3 + "),1)!='9'  ))";
                }
                else if (str == "9")
                {
                    strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + str + "'   ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)='" + str + "'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)='" + str + "'  ))";
                }
            }
        }
        if (strWhere != "")
        {
            // The teacher condition always comes last and carries a trailing space; the no-filter
            // branch below returns it alone.
            strWhere = " Where" + strWhere.Substring(4) + " and PreTeaNo='" + teaid + "' "; //截去开头的“ And”
        }
        else
        {
            strWhere = " Where  PreTeaNo='" + teaid + "'";

        }
        return strWhere;
    }

    /// <summary>
    /// Grade-head variant with no teacher scope. Here every non-empty t6 other than "00" is
    /// compared literally to the sel_CHk character, so "e" matches a literal 'e' instead of meaning
    /// "neither 0 nor 9". Returns "" when no filter applies.
    /// </summary>
    public static string GetSqlString_Student_Selected_class_NoCheck(string t1, string t2, string t3, string t4, string t5, string t6, string gr1, string gr2, string gr3, string gread1, string gread2, string gread3)//高三预选课年级主任查找学生
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        gr1 = ToSqlInt(gr1);
        gr2 = ToSqlInt(gr2);
        gr3 = ToSqlInt(gr3);
        gread1 = EscapeSqlText(gread1);
        gread2 = EscapeSqlText(gread2);
        gread3 = EscapeSqlText(gread3);
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelTerId ='" + str.ToString() +"'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelClaId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelStuId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreCouId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        if (str != "请选择...")
        {
            strWhere = strWhere + " And PreTheme like'%" + str.ToString() + "%'";

        }
        str = fenye.CleanSQL(t6); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            if (str != "00")
            {
                // The cleaned t6 value is placed inside the quotes as the expected character, so
                // only single-character values can ever match.
                strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + str + "'   ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)='" + str + "'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)='" + str + "'  ))";
            }
        }
        // Without any filter the result stays empty, and the caller gets no WHERE clause at all.
        if (strWhere != "") strWhere = " Where" + strWhere.Substring(4); //截去开头的“ And”

        return strWhere;
    }
    /// <summary>
    /// Combines the literal single-character state test of the grade-head variant with the homeroom
    /// scope: the SelClaId subquery on N25_Teachar_Renke filtered by teacher and term t1.
    /// </summary>
    public static string GetSqlString_Student_Selected_class_NoCheck_maintea(string t1, string t2, string t3, string t4, string t5, string t6, string gr1, string gr2, string gr3, string gread1, string gread2, string gread3, string teaid)//高三预选课班主任未选课
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        gr1 = ToSqlInt(gr1);
        gr2 = ToSqlInt(gr2);
        gr3 = ToSqlInt(gr3);
        gread1 = EscapeSqlText(gread1);
        gread2 = EscapeSqlText(gread2);
        gread3 = EscapeSqlText(gread3);
        teaid = EscapeSqlText(teaid);
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelClaId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelStuId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreCouId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        if (str != "请选择...")
        {
            strWhere = strWhere + " And PreTheme like'%" + str.ToString() + "%'";

        }
        str = fenye.CleanSQL(t6); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            if (str != "00")
            {
                strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + str + "'   ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)='" + str + "'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)='" + str + "'  ))";
            }
        }
        if (strWhere != "")
        {
            // The term in the subquery comes from t1 via EscapeSqlText, independent of whether
            // CleanSQL left t1 non-empty for the SelTerId filter.
            strWhere = " Where" + strWhere.Substring(4) + " and SelClaId in(select  distinct renkeclaid from  N25_Teachar_Renke where   RenKeMainTeaId='" + teaid + "' and N25_Teachar_Renke.RenKeTerId='"+EscapeSqlText(t1)+"' )"; //截去开头的“ And”
        }
        else
        {
            strWhere = " Where  SelClaId in(select  distinct renkeclaid from  N25_Teachar_Renke where   RenKeMainTeaId='" + teaid + "' and N25_Teachar_Renke.RenKeTerId='" + EscapeSqlText(t1) + "' )";
        }
        return strWhere;
    }

    /// <summary>
    /// Combines the literal single-character state test with the subject-teacher scope on PreTeaNo,
    /// so the result is never empty.
    /// </summary>
    public static string GetSqlString_Student_Selected_class_NoCheck_tea(string t1, string t2, string t3, string t4, string t5, string t6, string gr1, string gr2, string gr3, string gread1, string gread2, string gread3, string teaid)//高三预选课单科老师未选课
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        gr1 = ToSqlInt(gr1);
        gr2 = ToSqlInt(gr2);
        gr3 = ToSqlInt(gr3);
        gread1 = EscapeSqlText(gread1);
        gread2 = EscapeSqlText(gread2);
        gread3 = EscapeSqlText(gread3);
        teaid = EscapeSqlText(teaid);
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelClaId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And SelStuId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreCouId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        if (str != "请选择...")
        {
            strWhere = strWhere + " And PreTheme like'%" + str.ToString() + "%'";

        }
        str = fenye.CleanSQL(t6); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            if (str != "00")
            {
                strWhere = strWhere + " and  (( GraID='" + gread1 + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + str + "'   ) or( GraID='" + gread2 + "'  and right(left(sel_CHk," + gr2 + "),1)='" + str + "'  ) or ( GraID='" + gread3 + "'  and right(left(sel_CHk," + gr3 + "),1)='" + str + "'  ))";
            }
        }
        if (strWhere != "")
        {
            strWhere = " Where" + strWhere.Substring(4) + " and PreTeaNo='" + teaid + "' "; //截去开头的“ And”
        }
        else
        {
            strWhere = " Where  PreTeaNo='" + teaid + "'";

        }
        return strWhere;
    }

    /// <summary>
    /// Filters preset class rows by term, grade, teacher number, course id and a theme substring.
    /// Unlike the pre-selection builders, the theme is skipped when empty, so the result is "" when
    /// all five inputs clean to empty.
    /// </summary>
    public static string GetSqlString_Basic_Preset_class(string t1, string t2, string t3, string t4, string t5 )//教学选班表
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreGreId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And  PreTeaNo= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And PreCouId= '" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And  PreTheme like'%" + str.ToString() + "%'";
        }
        if (strWhere != "") strWhere = " Where" + strWhere.Substring(4); //截去开头的“ And”

        return strWhere;
    }

    /// <summary>
    /// Filters absence records by term, by grade through a subquery of class ids whose ClaGraId
    /// matches t2, by a date or date range, and by an exact class id in t5. A grade and a class can
    /// both be set; both conditions then apply.
    /// </summary>
    public static string GetSqlString_Active_Abssence(string t1, string t2, string t3, string t4,string t5)//教学缺勤登记
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And AbsTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And AbsClaId in ( select ClaId from N25_Basic_Class where ClaGraId='"+str+"' )";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        // t3 and t4 are the start and end dates. If only one is given, the date must equal it; if
        // both are given, the range is inclusive. A value that fails `DateTime.TryParse` drops the
        // date condition silently.
        str1 = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "" && str1=="")
        {
            // The parse only validates; the cleaned text itself is placed in the literal, so the
            // database does its own conversion of that string.
            if (DateTime.TryParse(str, out datetim) )
            {
            strWhere = strWhere + " And AbsDate= '" + str.ToString() + "' ";  
            }
        }
        else if (str == "" && str1 != "")
        {
            if (DateTime.TryParse(str1, out datetim) )
            {
            strWhere = strWhere + " And AbsDate= '" + str1.ToString() + "' ";  
            }
        }
        else if (str != "" && str1 != "")
        {
            // Both ends must parse, or no date condition is added at all. The order is not
            // checked, so a start later than the end yields a range no row satisfies.
            if (DateTime.TryParse(str, out datetim) && DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And AbsDate>= '" + str.ToString() + "' and AbsDate<='" + str1.ToString() + "'";
            }     
        }
        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And AbsClaId='"+str+"'";
        }
        // The class filter is appended after the dates, but it still follows the leading " And"
        // removed here.
        if (strWhere != "") strWhere = " Where" + strWhere.Substring(4); //截去开头的“ And”

        return strWhere;
    }

    /// <summary>
    /// Filters teaching records by term, class and TDate. The term and class columns are qualified
    /// with N25_Basic_Preset, so the caller's FROM must include that table, while TDate stays
    /// unqualified.
    /// </summary>
    public static string GetSqlString_Active_Teacher(string t1, string t2, string t3, string t4)//教学任课登记
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And N25_Basic_Preset.PreTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And N25_Basic_Preset.PreClaId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        str1 = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        // Same one-date-equals, two-dates-inclusive-range rule as the absence builder, applied to
        // TDate.
        if (str != "" && str1 == "")
        {
            if (DateTime.TryParse(str, out datetim))
            {
                strWhere = strWhere + " And TDate= '" + str.ToString() + "' ";
            }
        }
        else if (str == "" && str1 != "")
        {
            if (DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And TDate= '" + str1.ToString() + "' ";
            }
        }
        else if (str != "" && str1 != "")
        {
            if (DateTime.TryParse(str, out datetim) && DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And TDate>= '" + str.ToString() + "' and TDate<='" + str1.ToString() + "'";
            }
        }
        if (strWhere != "") strWhere = " Where" + strWhere.Substring(4); //截去开头的“ And”

        return strWhere;
    }

    /// <summary>
    /// Tally form of the absence search without the class filter. It always ends with a GROUP BY on
    /// term, class and student. The caller's select list may therefore use only those columns
    /// outside aggregates.
    /// </summary>
    public static string GetSqlString_Active_Abssence_tj(string t1, string t2, string t3, string t4)//教学缺勤登记
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And AbsTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And AbsClaId in ( select ClaId from N25_Basic_Class where ClaGraId='" + str + "'  )";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        str1 = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "" && str1 == "")
        {
            if (DateTime.TryParse(str, out datetim))
            {
                strWhere = strWhere + " And AbsDate= '" + str.ToString() + "' ";
            }
        }
        else if (str == "" && str1 != "")
        {
            if (DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And AbsDate= '" + str1.ToString() + "' ";
            }
        }
        else if (str != "" && str1 != "")
        {
            if (DateTime.TryParse(str, out datetim) && DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And AbsDate>= '" + str.ToString() + "' and AbsDate<='" + str1.ToString() + "'";
            }
        }
        // When no filter applies, the Where is omitted but the GROUP BY below is still appended,
        // giving " group by ..." alone.
        if (strWhere != "") strWhere = " Where" + strWhere.Substring(4); //截去开头的“ And”
        strWhere = strWhere + " group by AbsTerId,AbsClaId ,AbsStuId";

        return strWhere;
    }

    /// <summary>
    /// Tally form of the teaching-record search using unqualified T-prefixed columns. It always
    /// groups by theme, class, course, teacher and term.
    /// </summary>
    public static string GetSqlString_Active_Teacher_tj(string t1, string t2, string t3, string t4)//教学任课登记
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And TTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And TClaId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        str1 = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "" && str1 == "")
        {
            if (DateTime.TryParse(str, out datetim))
            {
                strWhere = strWhere + " And TDate= '" + str.ToString() + "' ";
            }
        }
        else if (str == "" && str1 != "")
        {
            if (DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And TDate= '" + str1.ToString() + "' ";
            }
        }
        else if (str != "" && str1 != "")
        {
            if (DateTime.TryParse(str, out datetim) && DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And TDate>= '" + str.ToString() + "' and TDate<='" + str1.ToString() + "'";
            }
        }
        if (strWhere != "") strWhere = " Where" + strWhere.Substring(4); //截去开头的“ And”
        // The GROUP BY is appended unconditionally, with or without a WHERE in front of it.
        strWhere = strWhere + " group by TTheme,TClaId,TCouId,TTeaNo,TTerId";

        return strWhere;
    }

    /// <summary>
    /// Filters student course choices by term, class, ChoDate (single date or inclusive range) and
    /// student id in t5.
    /// </summary>
    public static string GetSqlString_Student_Choose_stu(string t1, string t2, string t3, string t4, string t5)//学生选课
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        FastPaging fenye = new FastPaging();
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And  ChoTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And  ChoClaId= '" + str.ToString() + "'";
        }

        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        str1 = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        if (str != "" && str1 == "")
        {
            if (DateTime.TryParse(str, out datetim))
            {
                strWhere = strWhere + " And  ChoDate= '" + str.ToString() + "' ";
            }
        }
        else if (str == "" && str1 != "")
        {
            if (DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And ChoDate= '" + str1.ToString() + "' ";
            }
        }
        else if (str != "" && str1 != "")
        {
            if (DateTime.TryParse(str, out datetim) && DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And  ChoDate>= '" + str.ToString() + "' and  ChoDate<='" + str1.ToString() + "'";
            }
        }

        str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And  ChoStuId= '" + str.ToString() + "'";
        }
        // The prefix here is " Where " with a trailing space, so the remainder after Substring(4)
        // starts with two spaces; the SQL is unaffected.
        if (strWhere != "") strWhere = " Where " + strWhere.Substring(4); //截去开头的“ And”

        return strWhere;
    }
    /// <summary>
    /// Filters property rows by term, class, a per-field condition, ProDate, and a grade in nianji.
    /// It always restricts ProClaId to the list built from t7, so the result is never empty. The
    /// per-field part runs only when t6 is non-empty and t5 parses as an integer table id. It reads
    /// that table's field rows from N25_Traditional_Field and turns each one into a column name
    /// "prop" followed by the row's first column.
    /// </summary>
    public static string N25_Traditional_query_tea(string t1, string t2, string t3, string t4, string t5, string t6, string t7,string nianji)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        string strWhere = "";
        string str = "";
        string str1 = "";
        int integer;
        DateTime datetim;
        int fieTabId;
        FastPaging fenye = new FastPaging();
        str = fenye.CleanSQL(t1); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And ProTerId ='" + str.ToString() + "'";
        }
        str = fenye.CleanSQL(t2); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And ProClaId= '" + str.ToString() + "' ";
        }
        str = fenye.CleanSQL(t6); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            // Mode "0" adds two groups: at least one prop column differs from 0, and at least one
            // prop column is not null. Any other non-empty t6 adds only the not-null group.
            if (str == "0")
            {
                int i = 0;
                str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
                if (str != "" && int.TryParse(str, out fieTabId))
                {
                    // The field list is read from the database while the clause is built, so each
                    // call that reaches this branch performs a query.
                    SqlServer sqlserver = new SqlServer("connStr[N25175_School]");

                    // fieTabId comes from int.TryParse, so only an integer is placed in this
                    // query.
                    System.Data.DataTable dt = sqlserver.DataTable("select * from N25_Traditional_Field where FieTabId=" + fieTabId + " ");
                    int count = dt.Rows.Count;
                    string mm = "";
                    string nn = "";
                    if (count != 0)
                    {
                        for (int j = 0; j < count; j++)
                        {
                            // ItemArray[0] is the first column in the `select *` order. For field
                            // rows whose first column holds 3 and 7, mm becomes " or  prop3!=0  or
                            // prop7!=0 ".
                            mm = mm + " or  prop" + dt.Rows[j].ItemArray[0].ToString() + "!=" + i + " ";
                            nn = nn + " or  prop" + dt.Rows[j].ItemArray[0].ToString() + " is not null ";
                        }
                        // Substring(3) strips the leading " or" from each list. With no field rows
                        // nothing is appended, because the count check skips this block.
                        strWhere = strWhere + " And ( " + mm.Substring(3) + " )";
                        strWhere = strWhere + " and (" + nn.Substring(3) + " )";
                    }
                }

            }
            else
            {
                str = fenye.CleanSQL(t5); //“及管”方法SQL攻击等非法字符
                if (str != "" && int.TryParse(str, out fieTabId))
                {
                    SqlServer sqlserver = new SqlServer("connStr[N25175_School]");
                    System.Data.DataTable dt = sqlserver.DataTable("select * from N25_Traditional_Field where FieTabId=" + fieTabId + " ");
                    int count = dt.Rows.Count;
                    string nn = "";
                    if (count != 0)
                    {
                        for (int j = 0; j < count; j++)
                        {
                            nn = nn + " or  prop" + dt.Rows[j].ItemArray[0].ToString() + " is not null ";
                        }
                        // Only the not-null group is added in the non-"0" mode; its leading " or"
                        // is cut the same way.
                        strWhere = strWhere + " and (" + nn.Substring(3) + " )";
                    }
                }
            }
        }
        str = fenye.CleanSQL(t3); //“及管”方法SQL攻击等非法字符
        str1 = fenye.CleanSQL(t4); //“及管”方法SQL攻击等非法字符
        // Same single-date or inclusive-range rule as the other builders, on ProDate.
        if (str != "" && str1 == "")
        {
            if (DateTime.TryParse(str, out datetim))
            {
                strWhere = strWhere + " And ProDate= '" + str.ToString() + "' ";
            }
        }
        else if (str == "" && str1 != "")
        {
            if (DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And ProDate= '" + str1.ToString() + "' ";
            }
        }
        else if (str != "" && str1 != "")
        {
            if (DateTime.TryParse(str, out datetim) && DateTime.TryParse(str1, out datetim))
            {
                strWhere = strWhere + " And ProDate>= '" + str.ToString() + "' and ProDate<='" + str1.ToString() + "'";
            }
        }
        str = fenye.CleanSQL(nianji); //“及管”方法SQL攻击等非法字符
        if (str != "")
        {
            strWhere = strWhere + " And GraId='" + str.ToString() + "'";
        }
        if (strWhere != "")
        {
            // The class-list condition is joined after the filters, and in the else branch it
            // stands alone, so it applies on every call.
            strWhere = " Where" + strWhere.Substring(4) + " and  ProClaId in (" + QuoteList(t7) + ")";
        } //截去开头的“ And”
        else
        {
            strWhere = " Where  ProClaId in (" + QuoteList(t7) + ")";
        }
        return strWhere;
    }

    //单引号转义，用于拼入SQL字符串
    private static string EscapeSqlText(string value)
    {
        // Doubles each single quote so the value can sit inside a '...' SQL literal. A null is
        // returned unchanged, and when concatenated in C# it becomes an empty string, giving a
        // comparison with ''.
        if (value == null) return value;
        return value.Replace("'", "''");
    }

    //只允许整数拼入SQL
    private static string ToSqlInt(string value)
    {
        int number;
        // `int.TryParse` accepts surrounding whitespace and a sign, and the value is re-emitted
        // canonically, so " 007 " becomes "7". Null, empty, non-numeric or out-of-range input
        // becomes "0".
        if (int.TryParse(value, out number)) return number.ToString();
        return "0";
    }

}
}
