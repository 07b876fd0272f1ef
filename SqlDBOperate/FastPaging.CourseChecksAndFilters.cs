/*
 * Checks course-selection deadlines and admission state against configuration, choice and
 * selection tables, and builds WHERE clauses for course-listing queries. Each instance check first
 * validates its IDs with AllDigits, then splices them into SQL run through SqlServer with the same
 * connection key. A non-numeric ID or a missing row gives "" or 0, so callers cannot tell bad
 * input from "no data". get_PrecheckNUM instead sends parameters through SqlHelper. The static
 * builders run each input through CleanSQL on a new FastPaging and append " And ..." fragments in
 * a fixed order. When any fragment was added, they turn the result into a " Where ..." clause by
 * cutting off the leading " And"; some then append a required teacher or Pre_baoming condition.
 */
using System;
using System.Data; 
using System.Text; 

namespace SqlDBOperate
{ 
public partial class FastPaging
{
/// <summary>
/// Returns true only when every value parses as a long, so "12" passes while "12a", "" and null
/// fail. With no arguments at all, it returns true. The default integer style of long.TryParse
/// accepts a leading sign and surrounding whitespace, so "-5" and " 7 " also pass. Values beyond
/// the long range fail.
/// </summary>
private static bool AllDigits(params string[] values)
{
    foreach (string v in values)
    {
        long n;
        // The parsed number is discarded; only whether parsing succeeded matters.
        if (!long.TryParse(v, out n)) return false;
    }
    return true;
}
/// <summary>
/// Wraps the value in single quotes and doubles any quote inside it, so it's becomes 'it''s'. A
/// null value becomes ''.
/// </summary>
private static string QuotedSqlLiteral(string value)
{
    return "'" + (value ?? "").Replace("'", "''") + "'";
}
/// <summary>
/// Returns "1" once nowtime has reached the Con_Score_Day configured for this grade and term, and
/// "0" while it is still earlier. It returns "" for non-numeric IDs or when no configuration row
/// exists. Only the first row is read. A null or unparseable Con_Score_Day makes DateTime.Parse
/// throw.
/// </summary>
public string student_zongping(string terid, DateTime nowtime, string GrideID)
{
    if (!AllDigits(terid, GrideID)) return "";
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable(@"select Con_Score_Day from N25_Basic_Preset_Config where Con_Grade=" + GrideID + " and Con_TerId=" + terid + " ");
    string a = "";
    if (table.Rows.Count > 0)
    {
        DateTime date = DateTime.Parse(table.Rows[0]["Con_Score_Day"].ToString());
        // TotalDays is fractional. A nowtime two hours past the stored value gives about 0.083,
        // which yields "1"; an exact match gives 0, which also yields "1".
        TimeSpan sp = nowtime - date;
        if (sp.TotalDays >= 0)
        {
            a = "1";
        }
        else
            if (sp.TotalDays < 0)
            {
                a = "0";
            }
    }
    else
    { }
    return a;
}
/// <summary>
/// Reads the same Con_Score_Day as student_zongping but answers a different question: "1" only when
/// more than seven days have passed since that moment. It returns "" for non-numeric IDs or when
/// there is no configuration row.
/// </summary>
public string student_kaoqing(string terid, DateTime nowtime, string GrideID)
{
    if (!AllDigits(terid, GrideID)) return "";
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable(@"select Con_Score_Day from N25_Basic_Preset_Config where Con_Grade=" + GrideID + "and Con_TerId=" + terid + " ");
    string a = "";
    if (table.Rows.Count > 0)
    {
        DateTime date = DateTime.Parse(table.Rows[0]["Con_Score_Day"].ToString());
        // The comparison is strict. A nowtime exactly seven days after the stored value gives "0";
        // one second later gives "1".
        if (nowtime.AddDays(-7) > date)
        {
            a = "1";
        }
        else
        {
            a = "0";
        }
    }
    else
    { }
    return a;
}
/// <summary>
/// Takes its arguments in a different order from the two checks above. It returns "0" before
/// Con_BeginTime, "1" inside the window and "2" after it, using only the first row of the
/// student-choice configuration. It returns "" on non-numeric IDs or a missing row.
/// </summary>
public string student_chosecourse_time(DateTime nowtime, string GrideID, string terid)
{
    if (!AllDigits(GrideID, terid)) return "";
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable(@"select Con_BeginTime,Con_EndTime from N25_Basic_Preset_stuchoose_Config where Con_Grade=" + GrideID + "and Con_TerID=" + terid + " ");
    string a = "";
    if (table.Rows.Count > 0)
    {
        DateTime begin = DateTime.Parse(table.Rows[0]["Con_BeginTime"].ToString());
        DateTime end = DateTime.Parse(table.Rows[0]["Con_EndTime"].ToString());
        if (nowtime < begin)
        {
            a = "0";//还没有开始公布时间
        }
        else if (nowtime >= begin && nowtime <= end.AddDays(1))
        {
            a = "1";//公布时间中
        }
        else
        {
            a = "2";//公布时间超过了
        }

    }
    else
    { }
    return a;
}

/// <summary>
/// Returns 1 only when the student has a choice row in this term and a selection row for the same
/// student, course kechengid and term. Non-numeric IDs also return 0, the same as "not selected".
/// </summary>
public int Isluqu(string terid, string kechengid, string stuid)
{
    if (!AllDigits(terid, kechengid, stuid)) return 0;
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable(@"select ChoStuId from N25_Student_Choose  where ChoTerId=" + terid + "  and ChoStuId=" + stuid + "    and   exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=" + kechengid + " and selterid=" + terid + "  ) ");
    int kaches = 0;
    if (table.Rows.Count > 0)
    {
        kaches = 1;
    }
    else
    {
        kaches = 0;
    }
    return kaches;
}

/// <summary>
/// courseid is appended to a column name, so "2" reads ChoPreId2 from the student's choice row; the
/// matching N25_Basic_Preset row is then returned. The subquery is compared with =, so it expects
/// at most one choice row per student and term. xuankerenshu counts choice rows in the course's
/// term that list this course in any of the three slots.
/// </summary>
public string Get_Choose_CourseName_chosed(string stuid, string terid, string courseid)
{
    if (!AllDigits(stuid, terid, courseid)) return "";
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable(@"select *,(Select count ( ChoId) as k From N25_Student_Choose where (ChoPreId1=PreId or ChoPreId2=PreId or ChoPreId3=PreId) and ChoTerId=PreTerId ) as xuankerenshu from N25_Basic_Preset  where PreId=(select ChoPreId" + courseid + " from N25_Student_Choose where ChoTerId=" + terid + " and ChoStuId=" + stuid + " )");
    string a = "";

    if (table.Rows.Count > 0)
    {
        // Builds the theme, the quota PreNumber and the choice count, then appends "|PreId|". For
        // example, a quota of 30 with 12 choices and PreId 45 gives a label showing 30 and 12,
        // followed by |45|. The trailing pipes let callers split the ID off the label.
        a = table.Rows[0]["PreTheme"].ToString() + "-----（限额" + table.Rows[0]["PreNumber"].ToString() + "人/已选" + table.Rows[0]["xuankerenshu"].ToString() + "人）|" + table.Rows[0]["PreId"].ToString() + "|";//课程已经选过
    }
    return a;

}
/// <summary>
/// Produces the same label as Get_Choose_CourseName_chosed but looks the course up directly by its
/// PreId and adds no "|PreId|" suffix. It returns "" for a non-numeric ID or an unknown course.
/// </summary>
public string Get_Choose_CourseName(string choid)
{
    if (!AllDigits(choid)) return "";
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable("select *,(Select count ( ChoId) as k From N25_Student_Choose where (ChoPreId1=PreId or ChoPreId2= PreId or ChoPreId3= PreId) and ChoTerId=PreTerId) as xuankerenshu from N25_Basic_Preset where PreId=" + choid + " ");
    string a = "";
    if (table.Rows.Count > 0)
    {
        a = table.Rows[0]["PreTheme"].ToString() + "-----（限额" + table.Rows[0]["PreNumber"].ToString() + "人/已选" + table.Rows[0]["xuankerenshu"].ToString() + "人）";//课程已经选过


    }
    return a;


}
/// <summary>
/// Reports how many choice slots the student filled in this term, treating "0" as an empty slot and
/// reading only the first row. Only the patterns "slot 1", "slots 1 and 2" and "all three" are
/// counted. Any other pattern, such as 5,0,7 or a 0 in slot 1, leaves the result at 0.
/// </summary>
public int Is_Student_choose(string StuId, string TerId)
{
    if (!AllDigits(StuId, TerId)) return 0;
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable("select * from N25_Student_Choose where ChoTerId=" + TerId + " and ChoStuId=" + StuId + " ");
    int aa = 0;
    if (table.Rows.Count > 0)
    {
        if (table.Rows[0]["ChoPreId1"].ToString().Trim() != "0" && table.Rows[0]["ChoPreId2"].ToString().Trim() == "0" && table.Rows[0]["ChoPreId3"].ToString().Trim() == "0")
        {
            aa = 1;
        }
        else if (table.Rows[0]["ChoPreId1"].ToString().Trim() != "0" && table.Rows[0]["ChoPreId2"].ToString().Trim() != "0" && table.Rows[0]["ChoPreId3"].ToString().Trim() == "0")
        {
            aa = 2;
        }
        else if (table.Rows[0]["ChoPreId1"].ToString().Trim() != "0" && table.Rows[0]["ChoPreId2"].ToString().Trim() != "0" && table.Rows[0]["ChoPreId3"].ToString().Trim() != "0")
        {
            aa = 3;
        }
    }
    else
    {
        aa = 0;
    }

    return aa;

}
/// <summary>
/// Returns 1 when the choice row with this ChoId has at least one selection row for the same
/// student and term whose course matches any of its three slots.
/// </summary>
public int Isluqu_stu_dell(string choid)
{
    if (!AllDigits(choid)) return 0;
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable(" select * from N25_Student_Choose  where ChoId=" + choid + " and exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId  and SelTerId=ChoTerId and( SelPreId=ChoPreId1 or SelPreId=ChoPreId2 or SelPreId=ChoPreId3 )  )");
    int kaches = 0;
    if (table.Rows.Count > 0)
    {
        kaches = 1;
    }
    else
    {
        kaches = 0;
    }


    return kaches;
}
/// <summary>
/// Stricter than Isluqu_stu_dell: each of the three slots must have its own matching selection row
/// for the same student and term. A slot holding 0 therefore needs a selection row with SelPreId 0,
/// so a choice with an empty slot normally yields 0.
/// </summary>
public int Isluqu_stu_modify(string choid)
{
    if (!AllDigits(choid)) return 0;
    SqlServer AllOne = new SqlServer("connStr[N25175_School]");
    DataTable table = AllOne.DataTable("  select * from   N25_Student_Choose  where  ChoId=" + choid + " and exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId  and SelTerId=ChoTerId and( SelPreId=ChoPreId1 )  )and exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId  and SelTerId=ChoTerId and( SelPreId=ChoPreId2 )  ) and exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId  and SelTerId=ChoTerId  and( SelPreId=ChoPreId3 )  )");
    int kaches = 0;
    if (table.Rows.Count > 0)
    {
        kaches = 1;
    }
    else
    {
        kaches = 0;
    }


    return kaches;
}

/// <summary>
/// Counts the selection rows for one course in one term. It passes the IDs as SQL parameters, so
/// there is no AllDigits check, and a null ID is sent as an empty string. If the reader returns no
/// row, the result stays 0. The using block disposes the reader after the single read.
/// </summary>
public int get_PrecheckNUM(string preid, string terid)//通过课程ID 和学期ID获取选课人数
{
    int num = 0;
    string strSql = "Select count ( SelId) as k From N25_Student_Selected where SelTerId=@terid and  SelPreId=@preid";
    System.Data.SqlClient.SqlDataReader dr;
    dr = SqlHelper.ExecuteReader(SqlHelper.Getconnstr(), CommandType.Text, strSql,
        new System.Data.SqlClient.SqlParameter("@terid", terid ?? ""),
        new System.Data.SqlClient.SqlParameter("@preid", preid ?? ""));
    using (dr)
    {
        if (dr.Read())
        {
            num = int.Parse(dr["k"].ToString());
        }
    }
    return num;
}
//教师课程查询串
public static string GetSqlString_Basic_Preset_courseserch_tea(string t1, string t2, string t3, string t4, string t5,string t6)
{
    // Builds a teacher's course-search clause. t1 filters by term, t2 by grade, t3 and t4 by date
    // and t6 by theme. t5, the teacher number, is always required. It skips CleanSQL and is quoted
    // only by QuotedSqlLiteral.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    // Only t3 set gives an exact match on PreDate to t3, and only t4 set gives an exact match to
    // t4. With both set, they form an inclusive range from t3 to t4. If any value involved fails
    // DateTime.TryParse, the date filter is dropped. The cleaned text, not the parsed date, goes
    // into the SQL.
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }


    tmpSrting = fPage.CleanSQL(t6);
    // The theme filter is skipped only when the value equals the placeholder "请选择...". An empty
    // value still adds like '%%', which matches every non-null theme.
    if (tmpSrting != "请选择...") tmpStr = tmpStr + " And PreTheme like '%" + tmpSrting.ToString() + "%'";




    // Substring(4) removes the leading " And" (four characters). So " And PreTerId ='3'" becomes "
    // Where PreTerId ='3' and PreTeaNo='T1'". With no filters, only the teacher condition remains.
    if (tmpStr != "")
        tmpStr = " Where" + tmpStr.Substring(4) + " and PreTeaNo=" + QuotedSqlLiteral(t5);
    else
        tmpStr = " Where PreTeaNo=" + QuotedSqlLiteral(t5);
    return tmpStr;
}

public static string GetSqlString_Basic_Preset_techer_Chk(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9)
{
    // Builds the general course-check clause with no required condition. t1 to t4 filter as in the
    // other builders, t5 filters by course, t6 by teacher, t7 by PreAddIn, t8 by PreStatic and t9
    // by theme. It returns "" when nothing applies, leaving the caller's query unfiltered.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }

    tmpSrting = fPage.CleanSQL(t5);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreCouId='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t6);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTeaNo='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t7);
    // "00" means "no filter" for PreAddIn here and for PreStatic below. An empty string is not
    // "00", so an empty t7 still adds PreAddIn=''.
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreAddIn='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t8);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreStatic='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t9);
    if (tmpSrting != "请选择...") tmpStr = tmpStr + " And PreTheme like '%" + tmpSrting.ToString() + "%'";


    if (tmpStr != "") tmpStr = " Where" + tmpStr.Substring(4);
    return tmpStr;
}
public static string GetSqlString_Basic_Preset_techer_Chk_maintea(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9,string t10)
{
    // Same filters as GetSqlString_Basic_Preset_techer_Chk, with t10 always required as the
    // teacher number. If t6 is also set, both PreTeaNo conditions must hold, so a t6 different
    // from t10 matches no rows.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }

    tmpSrting = fPage.CleanSQL(t5);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreCouId='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t6);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTeaNo='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t7);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreAddIn='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t8);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreStatic='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t9);
    if (tmpSrting != "请选择...") tmpStr = tmpStr + " And PreTheme like '%" + tmpSrting.ToString() + "%'";


    // t10 skips CleanSQL and is quoted only through QuotedSqlLiteral. It is appended both when
    // other filters exist and when none do, so this method never returns "".
    if (tmpStr != "") tmpStr = " Where" + tmpStr.Substring(4) + "and PreTeaNo="+QuotedSqlLiteral(t10);
    else tmpStr =" Where PreTeaNo="+QuotedSqlLiteral(t10);
    return tmpStr;
}
//教师
public static string GetSqlString_Basic_Preset_techer_Chk_tea(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string t10)
{
    // The body matches GetSqlString_Basic_Preset_techer_Chk_maintea line for line. It is the same
    // clause with t10 required as PreTeaNo.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }

    tmpSrting = fPage.CleanSQL(t5);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreCouId='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t6);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTeaNo='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t7);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreAddIn='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t8);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreStatic='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t9);
    if (tmpSrting != "请选择...") tmpStr = tmpStr + " And PreTheme like '%" + tmpSrting.ToString() + "%'";


    if (tmpStr != "") tmpStr = " Where" + tmpStr.Substring(4) + "and PreTeaNo=" + QuotedSqlLiteral(t10);
    else tmpStr = " Where PreTeaNo=" + QuotedSqlLiteral(t10);
    return tmpStr;
}
//管理中心教师课程信息查询
public static string GetSqlString_Basic_Preset_courseserch(string t1, string t2, string t3, string t4,string t5)
{
    // Builds the management-side course search over term, grade, date range and theme (t5),
    // without any teacher restriction. It returns "" when the theme is the placeholder and the
    // other inputs are empty or their dates fail to parse.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }


    tmpSrting = fPage.CleanSQL(t5);
    if (tmpSrting != "请选择...") tmpStr = tmpStr + " And PreTheme like'%" + tmpSrting.ToString() + "%'";
    



    if (tmpStr != "") tmpStr = " Where" + tmpStr.Substring(4);
    return tmpStr;
}
public static string GetSqlString_Basic_Preset_luqu(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8)
{
    // Builds the admission-list clause. t1 to t4 filter as usual, t5 by course, t6 by PreAddIn
    // ("00" skips), t7 by fullness and t8 by theme. Unlike the search builders, the theme is
    // skipped when it is empty rather than when it equals the placeholder.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }

    tmpSrting = fPage.CleanSQL(t5);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreCouId='" + tmpSrting.ToString() + "'";
   
    tmpSrting = fPage.CleanSQL(t6);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreAddIn='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t7);
    // t7 "00" skips the fullness filter. "0" keeps courses whose PreNumber differs from the count
    // of selection rows in the course's own term; any other value keeps only courses where they
    // are equal. For example, PreNumber 30 with 30 selection rows is listed when t7 is "1" but not
    // when it is "0".
    if (tmpSrting != "00")
    {
        if (tmpSrting == "0")
            tmpStr += " And PreNumber!=(Select count ( SelId) as k From N25_Student_Selected where SelTerId=PreTerId and  SelPreId=PreId)";
        else
            tmpStr += " And PreNumber=(Select count ( SelId) as k From N25_Student_Selected where SelTerId=PreTerId and  SelPreId=PreId)";
    }

    tmpSrting = fPage.CleanSQL(t8);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTheme like'%" + tmpSrting.ToString() + "%'";
    

    if (tmpStr != "") tmpStr = " Where" + tmpStr.Substring(4);
    return tmpStr;
}

public static string N25_Basic_Preset_scoreadd(string t1, string t2, string t3, string t4)
{
    // Filters only by term, grade and the t3/t4 date rules. It returns "" when none apply.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }


    if (tmpStr != "") tmpStr = " Where" + tmpStr.Substring(4);
    return tmpStr;
}
public static string GetSqlString_Basic_Preset_main(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9)
{
    // Combines the admission-list filters with course, teacher and PreAddIn filters: t7 is
    // PreAddIn, t8 is the fullness switch and t9 is the theme, skipped when empty.
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    // Grade here, and teacher below, pass through CleanSQL and then QuotedSqlLiteral. The other
    // fields are only wrapped in plain quotes after CleanSQL.
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId=" + QuotedSqlLiteral(tmpSrting.ToString());
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }

    tmpSrting = fPage.CleanSQL(t5);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreCouId='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t6);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTeaNo=" + QuotedSqlLiteral(tmpSrting.ToString());

    tmpSrting = fPage.CleanSQL(t7);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreAddIn='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t8);
    if (tmpSrting != "00")
    {
        if (tmpSrting == "0")
            tmpStr += " And PreNumber!=(Select count ( SelId) as k From N25_Student_Selected where SelTerId=PreTerId and  SelPreId=PreId)";
        else
            tmpStr += " And PreNumber=(Select count ( SelId) as k From N25_Student_Selected where SelTerId=PreTerId and  SelPreId=PreId)";
    }

    tmpSrting = fPage.CleanSQL(t9);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTheme like '%" + tmpSrting.ToString() + "%'";


    if (tmpStr != "")
        tmpStr = " Where" + tmpStr.Substring(4);
    return tmpStr;
}

public static string GetSqlString_Basic_Preset_main_tea(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9,string t10)
{
      // Same clause as GetSqlString_Basic_Preset_main with t10 always required as PreTeaNo. It
      // never returns "". An optional t6 teacher filter that differs from t10 leaves no rows.
      StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreGreId=" + QuotedSqlLiteral(tmpSrting.ToString());
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }

    tmpSrting = fPage.CleanSQL(t5);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreCouId='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t6);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTeaNo=" + QuotedSqlLiteral(tmpSrting.ToString());

    tmpSrting = fPage.CleanSQL(t7);
    if (tmpSrting != "00") tmpStr = tmpStr + " And PreAddIn='" + tmpSrting.ToString() + "'";

    tmpSrting = fPage.CleanSQL(t8);
    if (tmpSrting != "00")
    {
        if (tmpSrting == "0")
            tmpStr += " And PreNumber!=(Select count ( SelId) as k From N25_Student_Selected where SelTerId=PreTerId and  SelPreId=PreId)";
        else
            tmpStr += " And PreNumber=(Select count ( SelId) as k From N25_Student_Selected where SelTerId=PreTerId and  SelPreId=PreId)";
    }

    tmpSrting = fPage.CleanSQL(t9);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTheme like '%" + tmpSrting.ToString() + "%'";
    if (tmpStr != "")
        tmpStr = " Where" + tmpStr.Substring(4)  + " and PreTeaNo="+QuotedSqlLiteral(t10);
    else
        tmpStr = " Where PreTeaNo="+QuotedSqlLiteral(t10) ;
    return tmpStr;
}
public static string GetSqlString_Basic_Preset_choose(string t1, string t2, string t3, string t4)
{
    // Builds the student-facing course list. t1 filters by term, t3 and t4 by date, and
    // Pre_baoming=1 is always required, so the result is never "".
    StringBuilder sBuilder = new StringBuilder();
    string tmpStr = "";
    string tmpSrting = "";
    string tmpTime = "";
    int tmpInt = 0;
    DateTime tmpDate;

    FastPaging fPage = new FastPaging();

    tmpSrting = fPage.CleanSQL(t1);
    if (tmpSrting != "") tmpStr = tmpStr + " And PreTerId ='" + tmpSrting.ToString() + "'";
    tmpSrting = fPage.CleanSQL(t2);
    // t2 is a class ID: the grade filter compares GraId with that class's ClaGraId. The query this
    // clause joins must expose a GraId column. Because the subquery uses =, it expects at most one
    // class row per ClaId.
    if (tmpSrting != "") tmpStr = tmpStr + " And GraId=(select ClaGraId from N25_Basic_Class where ClaId=" + QuotedSqlLiteral(tmpSrting.ToString()) + ")";
    tmpSrting = fPage.CleanSQL(t3);
    tmpTime = fPage.CleanSQL(t4);
    if (tmpSrting != "" && tmpTime == "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpSrting.ToString() + "' ";
    }
    else if (tmpSrting == "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate= '" + tmpTime.ToString() + "' ";
    }
    else if (tmpSrting != "" && tmpTime != "")
    {
        if (DateTime.TryParse(tmpSrting, out tmpDate) && DateTime.TryParse(tmpTime, out tmpDate))
            tmpStr = tmpStr + " And PreDate>= '" + tmpSrting.ToString() + "' and PreDate<='" + tmpTime.ToString() + "'";
    }

    if (tmpStr != "")
        tmpStr = " Where" + tmpStr.Substring(4) + " and Pre_baoming=1";
    else
        tmpStr = " Where Pre_baoming=1";
    return tmpStr;
} 
} 
}
