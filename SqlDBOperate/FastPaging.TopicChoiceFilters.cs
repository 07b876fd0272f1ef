/*
 * Builds WHERE-clause fragments for topic-choice and selection queries out of filter values passed
 * in as strings. Each public method passes its inputs through CleanSQL on a new FastPaging
 * instance. For every input that is not empty (or not its off value, such as "00" or "请选择..."), it
 * appends one condition that starts with a four-character connective. At the end it cuts that
 * first connective off and puts "Where" in front. The result is either "" or a fragment that
 * begins with a space, ready to append to a query. That query must expose the columns the fragment
 * names, such as ChoTerId, SelClaId, PreTeaNo and PreGreId.
 */
using System;
using System.Data.SqlClient;
namespace SqlDBOperate
{
    /// <summary>
    /// 用于快速分页和操作SQL字符串的类
    /// </summary>
    public partial class FastPaging
    {

        #region 选题部分获取sql语句
        //各种SQL语句

        //把直接拼入SQL的值中的单引号转义
        private static string EscapeSqlLiteral(string value)
        {
            // Doubling each single quote keeps the value inside the surrounding '...' literal: a'b
            // becomes a''b, which SQL Server reads back as a'b. Null comes back as null, and C#
            // concatenation turns that into nothing, so the literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        //学生选题界面SQL语句
        public static string GetSqlString_Student_Choose(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            // The fragment grows one condition at a time, each starting with " And" or "and". This
            // lets the leading connective be cut off once at the end. If no filter applies, the
            // method returns "" rather than a bare Where.
            string sWhereString = "";
            string strvalue = "";
            string s1 = "";
            DateTime getValue;


            // The instance is only used to call CleanSQL, which is an instance method. All inputs
            // below except the raw ones handed to EscapeSqlLiteral go through it.
            FastPaging fpObject = new FastPaging();

            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                // Exact match on ChoTerId from t1. An empty cleaned value adds no condition.
                sWhereString = sWhereString + " And  ChoTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And  ChoClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            s1 = fpObject.CleanSQL(t4);
            // t3 and t4 work as a date window. With only t3, ChoDate must equal t3. With only t4,
            // it must equal t4. With both, t3 <= ChoDate <= t4. TryParse only checks the text:
            // getValue is thrown away, and the cleaned text itself goes into the literal.
            if (strvalue != "" && s1 == "")
            {
                if (DateTime.TryParse(strvalue, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate= '" + strvalue.ToString() + "' ";
                }
            }
            else if (strvalue == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And ChoDate= '" + s1.ToString() + "' ";
                }
            }
            else if (strvalue != "" && s1 != "")
            {
                // Both bounds must parse. If either fails, for example t3 parses but t4 is "abc",
                // no date condition is added at all, rather than a one-sided filter.
                if (DateTime.TryParse(strvalue, out getValue) && DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate>= '" + strvalue.ToString() + "' and  ChoDate<='" + s1.ToString() + "'";
                }
            }


            strvalue = fpObject.CleanSQL(t5);
            // "00" in t5 turns this filter off. "0" keeps choices where none of ChoPreId1..3 has a
            // row in N25_Student_Selected for that student and term. Any other value keeps choices
            // where at least one of the three counts is exactly 1, so a count of 2 matches neither
            // branch.
            if (strvalue != "00")
            {
                if (strvalue == "0")
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=0"
                        + " and (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId2 and selterid=ChoTerId)=0"
                        + " and (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId3 and selterid=ChoTerId)=0 )";
                }
                else
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=1"
                        + " or (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId2 and selterid=ChoTerId)=1"
                        + " or (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId3 and selterid=ChoTerId)=1)";
                }
            }
            strvalue = fpObject.CleanSQL(t6);
            if (strvalue != "")
            {
                // t6 must occur as a substring in the PreTheme of at least one of the three chosen
                // presets. This clause starts with "and" and no leading space. If it is the only
                // condition, Substring(4) removes "and " and leaves "((select ..." whole.
                sWhereString = sWhereString + "and ((select PreTheme from  N25_Basic_Preset where PreId=ChoPreId1)like'%" + strvalue + "%' or (select PreTheme from  N25_Basic_Preset where PreId=ChoPreId2)like'%" + strvalue + "%' or (select PreTheme from  N25_Basic_Preset where PreId=ChoPreId3)like'%" + strvalue + "%')";

            }

            // Every clause above begins with " And", " and" or "and ", so dropping four characters
            // removes exactly the first connective. For example, " And  ChoTerId ='5'" becomes "
            // ChoTerId ='5'", and the result is " Where   ChoTerId ='5'".
            if (sWhereString != "")
                sWhereString = " Where " + sWhereString.Substring(4);
            return sWhereString;

        }
        //学生选题界面2 p1

        public static string GetSqlString_Student_Choose_1(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8)
        {
            // Same term, class and date filters as GetSqlString_Student_Choose. The status and
            // preference filters here centre on the first preference, ChoPreId1. A grade filter
            // (t7) and a student filter (t8) are added.
            string sWhereString = "";
            string strvalue = "";
            string s1 = "";
            DateTime getValue;


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And  ChoTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And  ChoClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            s1 = fpObject.CleanSQL(t4);
            if (strvalue != "" && s1 == "")
            {
                if (DateTime.TryParse(strvalue, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate= '" + strvalue.ToString() + "' ";
                }
            }
            else if (strvalue == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And ChoDate= '" + s1.ToString() + "' ";
                }
            }
            else if (strvalue != "" && s1 != "")
            {
                if (DateTime.TryParse(strvalue, out getValue) && DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate>= '" + strvalue.ToString() + "' and  ChoDate<='" + s1.ToString() + "'";
                }
            }

            strvalue = fpObject.CleanSQL(t5);
            // Only ChoPreId1 is counted here. "0" keeps choices whose first preference has no
            // N25_Student_Selected row for that student and term. Any other value except "00"
            // keeps those with exactly one row.
            if (strvalue != "00")
            {
                if (strvalue == "0")
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=0)";
                }
                else
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=1)";
                }
            }
            strvalue = fpObject.CleanSQL(t6);
            // t6 uses "00" as its off value, so an empty t6 still adds a clause. ChoPreId1 is
            // compared exactly with t6, while the themes of presets 2 and 3 are substring-matched.
            // With t6 empty, that becomes ChoPreId1='' or theme LIKE '%%', and LIKE '%%' matches
            // any non-null theme.
            if (strvalue != "00")
            {
                sWhereString = sWhereString + "and (ChoPreId1='" + strvalue + "' or (select PreTheme from  N25_Basic_Preset where PreId=ChoPreId2)like'%" + strvalue + "%' or (select PreTheme from  N25_Basic_Preset where PreId=ChoPreId3)like'%" + strvalue + "%')";
            }
            strvalue = fpObject.CleanSQL(t7);
            if (strvalue != "")
            {
                // The grade is looked up through the first-preference preset's PreGreId and must
                // equal t7 exactly.
                sWhereString = sWhereString + "and (( select PreGreId from N25_Basic_Preset where PreId=ChoPreId1)='" + strvalue + "') ";
            }
            strvalue = fpObject.CleanSQL(t8);
            if (strvalue != "")
            {
                // Restricts the result to a single student id, t8.
                sWhereString = sWhereString + "and ChoStuId='" + strvalue + "' ";
            }

            if (sWhereString != "")
                sWhereString = " Where " + sWhereString.Substring(4);
            return sWhereString;

        }
        //老师查看学生选题情况SQL语句1
        public static string GetSqlString_Student_Choose_1_tea(string t1, string t3, string t4, string t5, string t6, string t7, string t8, string t9)
        {
            // Same shape as GetSqlString_Student_Choose_1, but there is no class filter and t6
            // uses a different off value. A PreTeaNo condition built from t7 is always added, so
            // this method never returns "".
            string sWhereString = "";
            string strvalue = "";
            string s1 = "";
            DateTime getValue;


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And  ChoTerId ='" + strvalue.ToString() + "'";

            }
            // Same date-window rules as in GetSqlString_Student_Choose: one bound gives equality,
            // two bounds give an inclusive range, and any unparsable bound drops the date filter.
            strvalue = fpObject.CleanSQL(t3);
            s1 = fpObject.CleanSQL(t4);
            if (strvalue != "" && s1 == "")
            {
                if (DateTime.TryParse(strvalue, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate= '" + strvalue.ToString() + "' ";
                }
            }
            else if (strvalue == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And ChoDate= '" + s1.ToString() + "' ";
                }
            }
            else if (strvalue != "" && s1 != "")
            {
                if (DateTime.TryParse(strvalue, out getValue) && DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate>= '" + strvalue.ToString() + "' and  ChoDate<='" + s1.ToString() + "'";
                }
            }

            strvalue = fpObject.CleanSQL(t5);
            // First-preference-only status filter, as in GetSqlString_Student_Choose_1. "00"
            // disables it.
            if (strvalue != "00")
            {
                if (strvalue == "0")
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=0)";
                }
                else
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=1)";
                }
            }
            strvalue = fpObject.CleanSQL(t6);
            // The literal "请选择..." in t6 means no theme filter. Any other value must occur in the
            // PreTheme of the ChoPreId1 preset. Both branches add PreTeaNo = t7. t7 is escaped
            // with EscapeSqlLiteral instead of going through CleanSQL, and t7.ToString() throws
            // NullReferenceException when t7 is null.
            if (strvalue != "请选择...")
            {
                sWhereString = sWhereString + "and ((select PreTheme from  N25_Basic_Preset where PreId=ChoPreId1)like'%" + strvalue + "%') and PreTeaNo='" + EscapeSqlLiteral(t7.ToString()) + "' ";
            }
            else
            {
                sWhereString = sWhereString + " and PreTeaNo='" + EscapeSqlLiteral(t7.ToString()) + "'";
            }

            strvalue = fpObject.CleanSQL(t8);//年级
            if (strvalue != "")
            {
                // PreGreId and PreTeaNo appear here without a table prefix, unlike the subquery
                // lookups above. The query this fragment is appended to must therefore expose them
                // directly.
                sWhereString = sWhereString + " And  PreGreId ='" + strvalue.ToString() + "'";
            }

            strvalue = fpObject.CleanSQL(t9);//学号
            if (strvalue != "")
            {
                // The student id is trimmed after CleanSQL, so surrounding spaces in t9 do not
                // affect the match.
                sWhereString = sWhereString + " And  ChoStuId ='" + strvalue.ToString().Trim() + "'";
            }

            // The PreTeaNo clause is unconditional, so this test always succeeds in this method.
            if (sWhereString != "")
                sWhereString = " Where " + sWhereString.Substring(4);
            return sWhereString;

        }
        //查看学生选题情况SQL语句2 主任
        public static string GetSqlString_Student_Choose_1_maintea(string t1, string t3, string t4, string t5, string t6, string t7, string t8)
        {
            // Same as GetSqlString_Student_Choose_1_tea without the student-id filter. PreTeaNo =
            // t7 is still always appended, so the result is never "".
            string sWhereString = "";
            string strvalue = "";
            string s1 = "";
            DateTime getValue;


            FastPaging fpObject = new FastPaging();

            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And  ChoTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t3);
            s1 = fpObject.CleanSQL(t4);
            if (strvalue != "" && s1 == "")
            {
                if (DateTime.TryParse(strvalue, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate= '" + strvalue.ToString() + "' ";
                }
            }
            else if (strvalue == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And ChoDate= '" + s1.ToString() + "' ";
                }
            }
            else if (strvalue != "" && s1 != "")
            {
                if (DateTime.TryParse(strvalue, out getValue) && DateTime.TryParse(s1, out getValue))
                {
                    sWhereString = sWhereString + " And  ChoDate>= '" + strvalue.ToString() + "' and  ChoDate<='" + s1.ToString() + "'";
                }
            }

            strvalue = fpObject.CleanSQL(t5);
            if (strvalue != "00")
            {
                if (strvalue == "0")
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=0)";
                }
                else
                {
                    sWhereString = sWhereString + " And ( (select count (SelStuId)  from N25_Student_Selected where SelStuId=ChoStuId AND SELPREID=ChoPreId1 and selterid=ChoTerId)=1)";
                }
            }
            strvalue = fpObject.CleanSQL(t6);
            // As in the teacher variant, "请选择..." skips only the theme match, not the PreTeaNo
            // condition. A null t7 throws before anything is returned.
            if (strvalue != "请选择...")
            {
                sWhereString = sWhereString + "and ((select PreTheme from  N25_Basic_Preset where PreId=ChoPreId1)like'%" + strvalue + "%') and PreTeaNo='" + EscapeSqlLiteral(t7.ToString()) + "' ";
            }
            else
            {
                sWhereString = sWhereString + " and PreTeaNo='" + EscapeSqlLiteral(t7.ToString()) + "'";
            }

            strvalue = fpObject.CleanSQL(t8);//年级
            if (strvalue != "")
            {
                // Exact match on PreGreId from t8. This column must also be visible in the query
                // this fragment is appended to.
                sWhereString = sWhereString + " And  PreGreId ='" + strvalue.ToString() + "'";
            }

            if (sWhereString != "")
                sWhereString = " Where " + sWhereString.Substring(4);
            return sWhereString;

        }
        #endregion

        #region 选题部分

        //班长选课SQL语句
        public static string GetSqlString_Student_Selected_class(string t1, string t2, string t3, string t4)
        {
            // Filters on the Sel* columns: term from t1, class from t2 and student from t3. Each
            // empty value is skipped.
            string sWhereString = "";
            string strvalue = "";


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelStuId= '" + strvalue.ToString() + "'";
            }

            // Here "Where" has no trailing space. The remaining text keeps its own leading space,
            // so " And SelTerId ='3'" becomes " Where SelTerId ='3'".
            if (sWhereString != "")
                sWhereString = " Where" + sWhereString.Substring(4);
            return sWhereString;

        }
        //主任选课SQL语句
        public static string GetSqlString_Student_Selected_class_Maintea(string t1, string t2, string t3, string t4)
        {
            // Matches GetSqlString_Student_Selected_class except when t2 is empty. In that case a
            // class restriction taken from t4 and t1 is added, so this method never returns "".
            string sWhereString = "";
            string strvalue = "";


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelClaId= '" + strvalue.ToString() + "'";
            }
            else
            {//主任登陆获取查询语句，初始情况

                // With no class given, SelClaId is limited to the distinct classes that
                // N25_Teachar_Renke links to main teacher t4 in term t1. t1 and t4 are used raw,
                // with quotes doubled, not as cleaned. An empty t1 therefore compares RenKeTerId
                // with ''. A null t1 or t4 also ends up as ''.
                sWhereString = sWhereString + " And  SelClaId in( select distinct   ClaId from  N25_Basic_Class left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId left join N25_Teachar_Renke on N25_Teachar_Renke.RenKeClaId=N25_Basic_Class.ClaId where   N25_Teachar_Renke.RenKeMainTeaId='" + EscapeSqlLiteral(t4) + "' and N25_Teachar_Renke.RenKeTerId='" + EscapeSqlLiteral(t1) + "')";
            }
            strvalue = fpObject.CleanSQL(t3);
            if (strvalue != "")
            {
                // Student filter from t3. It is applied on top of either class restriction above.
                sWhereString = sWhereString + " And SelStuId= '" + strvalue.ToString() + "'";
            }

            if (sWhereString != "")
                sWhereString = " Where" + sWhereString.Substring(4);
            return sWhereString;

        }
        //老师查询课题情况SQL语句
        public static string GetSqlString_Student_Selected_course_TEA(string t1, string t2, string t3, string t4, string t5, string t6, string t7)
        {
            // Teacher course query over the Sel* and Pre* columns. The PreTeaNo condition from t6
            // is always added, so the result is never "".
            string sWhereString = "";
            string strvalue = "";


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelStuId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t4);
            if (strvalue != "")
            {
                // Exact match on PreCouId from t4.
                sWhereString = sWhereString + " And PreCouId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t5);
            if (strvalue != "请选择...")
            {
                // "请选择..." in t5 skips only the theme filter. Otherwise PreTheme must contain t5.
                // Either way PreTeaNo must equal t6, which is escaped rather than cleaned.
                // t6.ToString() throws when t6 is null.
                sWhereString = sWhereString + " And PreTheme like'%" + strvalue.ToString() + "%' and PreTeaNo='" + EscapeSqlLiteral(t6.ToString()) + "'  ";
            }
            else
            {
                sWhereString = sWhereString + " and PreTeaNo='" + EscapeSqlLiteral(t6.ToString()) + "'";
            }
            strvalue = fpObject.CleanSQL(t7);
            if (strvalue != "")
            {
                // Exact match on GraId from t7.
                sWhereString = sWhereString + " And GraId ='" + strvalue.ToString() + "'";
            }

            // Always true here, because of the unconditional PreTeaNo clause.
            if (sWhereString != "")
                sWhereString = " Where" + sWhereString.Substring(4);
            return sWhereString;

        }
        //主任查询课题情况SQL语句
        public static string GetSqlString_Student_Selected_course(string t1, string t2, string t3, string t4, string t5)
        {
            // Term, class, student and course filters as in the teacher variant, with no teacher
            // restriction. This method can return "".
            string sWhereString = "";
            string strvalue = "";


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelStuId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t4);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And PreCouId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t5);
            // t5 uses "00" as its off value. An empty t5 is not treated as off and adds SelPreId =
            // '', which only matches rows whose SelPreId is an empty string.
            if (strvalue != "00")
            {
                sWhereString = sWhereString + " And SelPreId ='" + strvalue.ToString() + "'";
            }

            if (sWhereString != "")
                sWhereString = " Where" + sWhereString.Substring(4);
            return sWhereString;

        }
        //学生服务器的SQL语句
        public static string GetSqlString_Student_Selected_course_student(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            // All six filters treat an empty cleaned value as off: term, class, student, course,
            // theme substring (t5) and exact SelPreId (t6). So "" comes back when every input is
            // empty.
            string sWhereString = "";
            string strvalue = "";


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelStuId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t4);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And PreCouId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t5);
            if (strvalue != "")
            {
                // Substring match on PreTheme. For example, t5 = "net" adds PreTheme like'%net%'.
                sWhereString = sWhereString + " And PreTheme like'%" + strvalue.ToString() + "%'";
            }
            strvalue = fpObject.CleanSQL(t6);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelPreId= '" + strvalue.ToString() + "'";
            }

            if (sWhereString != "")
                sWhereString = " Where" + sWhereString.Substring(4);
            return sWhereString;

        }
        //学生服务器的SQL语句1
        public static string GetSqlString_Student_Selected_course_student_1(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            // Same first five filters as GetSqlString_Student_Selected_course_student, with no
            // SelPreId filter. The result is always restricted to the classes linked to t6 in term
            // t1.
            string sWhereString = "";
            string strvalue = "";


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelStuId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t4);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And PreCouId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t5);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And PreTheme like'%" + strvalue.ToString() + "%'";
            }
            // When other conditions exist, the class restriction is joined after them with " and
            // ". For example, t3 = "S1" with the rest empty gives " Where SelStuId= 'S1' and
            // SelClaId in(select distinct renkeclaid ... RenKeTerId='')". When no other condition
            // exists, the else branch makes the class restriction the whole clause.
            if (sWhereString != "")
                sWhereString = " Where" + sWhereString.Substring(4) + " and SelClaId in" + "(select  distinct renkeclaid from  N25_Teachar_Renke where   RenKeMainTeaId='" + EscapeSqlLiteral(t6) + "' and N25_Teachar_Renke.RenKeTerId='" + EscapeSqlLiteral(t1) + "' ) ";
            else

                sWhereString = " Where SelClaId in" + "(select  distinct renkeclaid from  N25_Teachar_Renke where   RenKeMainTeaId='" + EscapeSqlLiteral(t6) + "' and N25_Teachar_Renke.RenKeTerId='" + EscapeSqlLiteral(t1) + "') ";

            // Both branches produce a Where clause, so this method never returns "".
            return sWhereString;

        }
        //老师服务器的SQL语句
        public static string GetSqlString_Student_Selected_course_tea(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            // Builds the same conditions, in the same order and with the same off values, as
            // GetSqlString_Student_Selected_course_student.
            string sWhereString = "";
            string strvalue = "";


            FastPaging fpObject = new FastPaging();
            strvalue = fpObject.CleanSQL(t1);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelTerId ='" + strvalue.ToString() + "'";

            }
            strvalue = fpObject.CleanSQL(t2);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelClaId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t3);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelStuId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t4);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And PreCouId= '" + strvalue.ToString() + "'";
            }
            strvalue = fpObject.CleanSQL(t5);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And PreTheme like'%" + strvalue.ToString() + "%'";
            }
            strvalue = fpObject.CleanSQL(t6);
            if (strvalue != "")
            {
                sWhereString = sWhereString + " And SelPreId= '" + strvalue.ToString() + "'";
            }
            // Returns "" when all six inputs clean to empty. Otherwise the first " And" is
            // replaced by " Where".
            if (sWhereString != "")
                sWhereString = " Where" + sWhereString.Substring(4);
            return sWhereString;
        }
        #endregion
    }
}
