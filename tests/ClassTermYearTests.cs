/*
 * Drives the admin screens for school years, terms, grades and classes through the Site and Page
 * browser, with each test checking the messages and grid rows the server sends back. Every test
 * makes its records under Site.Unique names and deletes them before it ends. BasicPages holds the
 * steps that several test classes share. Because the year, term and class lists run oldest first,
 * new rows are looked up through Last, while the grade list is read from its first page. The term
 * test puts the previously current term back in a finally block, so the shared data keeps its
 * current term even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

// Helpers of the school year, term and class screens, whose lists run oldest first: new rows
// are on the last page.
static class BasicPages
{
    // The list's last page, through the pager's last-page link when there is one.
    public static async Task<Page> Last(Page page)
    {
        // Captures the page number that the last-page link posts as its event argument;
        // PagerButtom is the target name as the page spells it.
        Match last = Regex.Match(page.Html, "__doPostBack\\(&#39;PagerButtom&#39;,&#39;(\\d+)&#39;\\)\">尾页<");
        // With no such link the list fits on one page, so the given page is already the last.
        return last.Success ? await page.PostBack("PagerButtom", last.Groups[1].Value) : page;
    }

    /// <summary>
    /// Maps the checkbox name of each row showing one of the texts to "on", the value a ticked box
    /// posts; CheckBoxOf fails the test when no row shows a text.
    /// </summary>
    public static Dictionary<string, string> Tick(Page page, params string[] texts)
    {
        return texts.ToDictionary(t => page.CheckBoxOf(t), t => "on");
    }

    public static async Task<Page> AddYear(string name)
    {
        // The add dialog is opened by a btnAdd postback and saved by LinkButton1; the result is
        // returned unchecked so that callers can assert a refusal as well as a success.
        Page dialog = await (await Site.Admin().Get("N25_Basicl_Year.aspx")).Click("btnAdd");
        return await dialog.PostBack("LinkButton1", changes: new() { ["Year_text"] = name });
    }

    public static async Task DeleteYear(string name)
    {
        // New years sit on the last page, so the row is ticked there; the message must report
        // exactly one deleted record.
        Page list = await Last(await Site.Admin().Get("N25_Basicl_Year.aspx"));
        Assert.Contains("共有1条记录被删除!", (await list.Click("btnDelete", Tick(list, name))).Html);
    }

    // Grades come from the grades screen (newest first).
    public static async Task AddGrade(string name)
    {
        Page dialog = await (await Site.Admin().Get("N25_Basic_Grade.aspx")).Click("btnAdd");
        Assert.Contains("添加成功!!!", (await dialog.PostBack("LinkButton1", changes: new() { ["GraName"] = name })).Html);
    }

    public static async Task DeleteGrade(string name)
    {
        Page list = await Site.Admin().Get("N25_Basic_Grade.aspx");
        // Only the count-free part of the message is checked, unlike the year and term deletes.
        Assert.Contains("条记录被删除!", (await list.Click("btnDelete", Tick(list, name))).Html);
    }
}

// School years (N25_Basicl_Year.aspx, class _N25_Basicl_Year).
public class SchoolYearTests
{
    [Fact]
    public async Task Add_edit_and_delete_a_school_year()
    {
        string name = Site.Unique("学年");
        Page added = await BasicPages.AddYear(name);
        Assert.Contains("添加成功!!!", added.Html);
        // The new row is only on the last page; cell 1 of each row holds the name.
        Page list = await BasicPages.Last(added);
        Assert.Contains(list.Rows(), r => r[1] == name);

        Page edit = await list.Click("btnModify", BasicPages.Tick(list, name));
        Assert.Contains("value=\"" + name + "\"", edit.Html);
        // The renamed year is looked for on the last page again after the save.
        Page edited = await BasicPages.Last(await edit.PostBack("LinkButton1", changes: new() { ["Year_text"] = name + "改" }));
        Assert.Contains("修改成功!!", edited.Html);

        // The row is ticked by its new name, which proves the rename reached the list.
        Page deleted = await edited.Click("btnDelete", BasicPages.Tick(edited, name + "改"));
        Assert.Contains("共有1条记录被删除!", deleted.Html);
        // StartsWith covers both the original and the renamed name.
        Assert.DoesNotContain(deleted.Rows(), r => r[1].StartsWith(name));
    }

    [Fact]
    public async Task A_duplicate_name_and_a_wrong_choice_of_rows_are_refused()
    {
        string a = Site.Unique("学年"), b = Site.Unique("学年");
        await BasicPages.AddYear(a);
        await BasicPages.AddYear(b);
        Assert.Contains("学年信息已存在，请不要重复添加!!!", (await BasicPages.AddYear(a)).Html);

        Page list = await BasicPages.Last(await Site.Admin().Get("N25_Basicl_Year.aspx"));
        // The refused re-add must not have produced a second row.
        Assert.Equal(1, list.Rows().Count(r => r[1] == a));
        Assert.Contains("请选择修改项目", (await list.Click("btnModify")).Html);
        Assert.Contains("请先选择要删除的序号", (await list.Click("btnDelete")).Html);
        Page two = await list.Click("btnModify", BasicPages.Tick(list, a, b));
        Assert.Contains("请不要多选", two.Html);
        // With two rows ticked the edit dialog's open script must not be sent.
        Assert.DoesNotContain("dialog('open')", two.Html);

        Page edit = await list.Click("btnModify", BasicPages.Tick(list, b));
        // Renaming b to a's name hits the same duplicate check as adding.
        Page refused = await edit.PostBack("LinkButton1", changes: new() { ["Year_text"] = a });
        Assert.Contains("学年信息已存在，请不要重复添加!!!", refused.Html);

        // Both rows go in one postback, so the message counts 2.
        Page deleted = await list.Click("btnDelete", BasicPages.Tick(list, a, b));
        Assert.Contains("共有2条记录被删除!", deleted.Html);
    }
}

// Terms (N25_Basic_Term.aspx, class _N25_Basic_Term): terms of a school year, and the current term.
public class TermTests
{
    static async Task<Page> AddTerm(string yearName, string name, string current = null)
    {
        Page list = await Site.Admin().Get("N25_Basic_Term.aspx");
        Page dialog = await list.Click("btnAdd");
        // The year's option value is read from the list page's year_name select; a null current
        // drops is_Ter from the fields, which posts the box unticked.
        return await dialog.PostBack("LinkButton1", changes: new() { ["year_name"] = list.Option("year_name", yearName), ["ter_name"] = name, ["is_Ter"] = current });
    }

    /// <summary>
    /// Takes the row whose last cell carries the current-term marker; SingleOrDefault gives null
    /// when none is marked and throws when two are, so every call also checks that at most one term
    /// is current.
    /// </summary>
    static string Current(Page page) { return page.Rows().Where(r => r.Last() == "当前学期").Select(r => r[1]).SingleOrDefault(); }

    [Fact]
    public async Task Add_edit_make_current_and_delete_a_term()
    {
        string year = Site.Unique("学年"), term = Site.Unique("学期");
        await BasicPages.AddYear(year);
        Page added = await AddTerm(year, term);
        Assert.Contains("添加成功!!!", added.Html);
        Page list = await BasicPages.Last(added);
        // The term grid shows the year name followed by the term name in one cell, so rows are
        // found by year + term.
        Assert.Contains(list.Rows(), r => r[1] == year + term);
        string before = Current(list);
        // A current term must exist beforehand, because the finally block restores it by name.
        Assert.NotNull(before);

        Page back = list;
        try
        {
            // Saving a term with "current" ticked makes it the only current term.
            Page edit = await list.Click("btnModify", BasicPages.Tick(list, year + term));
            // The edit dialog shows the term name alone, without its year.
            Assert.Contains("value=\"" + term + "\"", edit.Html);
            Page edited = await BasicPages.Last(await edit.PostBack("LinkButton1", changes: new() { ["ter_name"] = term + "改", ["is_Ter"] = "on" }));
            Assert.Contains("修改成功!!", edited.Html);
            Assert.Equal(year + term + "改", Current(edited));

            // The row button hands the current term back.
            string button = Regex.Match(edited.RowHtml(before), "name=\"([^\"]*\\$Button3)\"").Groups[1].Value;
            back = await edited.Click(button);
            Assert.Equal(before, Current(back));

            // Adding a term with "current" ticked also makes it the only current term.
            Assert.Equal(year + term + "2", Current(await BasicPages.Last(await AddTerm(year, term + "2", "on"))));
        }
        finally
        {
            // The award register files under the current term: give it back even if the button failed.
            Page now = await BasicPages.Last(await Site.Admin().Get("N25_Basic_Term.aspx"));
            if (Current(now) != before)
            {
                // Reopens the old term and saves it with only is_Ter ticked, so its name stays as
                // it was.
                await (await now.Click("btnModify", BasicPages.Tick(now, before))).PostBack("LinkButton1", changes: new() { ["is_Ter"] = "on" });
            }
        }

        back = await BasicPages.Last(await Site.Admin().Get("N25_Basic_Term.aspx"));
        // A fresh list is read because back may be stale after the finally block; both of the
        // test's terms are deleted before their year.
        Page deleted = await back.Click("btnDelete", BasicPages.Tick(back, year + term + "改", year + term + "2"));
        Assert.Contains("共有2条记录被删除!", deleted.Html);
        Assert.DoesNotContain(deleted.Rows(), r => r[1].StartsWith(year));
        await BasicPages.DeleteYear(year);
    }

    [Fact]
    public async Task A_duplicate_name_in_a_year_and_a_wrong_choice_of_rows_are_refused()
    {
        string year = Site.Unique("学年"), a = Site.Unique("学期"), b = Site.Unique("学期");
        await BasicPages.AddYear(year);
        await AddTerm(year, a);
        await AddTerm(year, b);
        Assert.Contains("学期信息已存在，请不要重复添加!!!", (await AddTerm(year, a)).Html);

        Page list = await BasicPages.Last(await Site.Admin().Get("N25_Basic_Term.aspx"));
        Assert.Equal(1, list.Rows().Count(r => r[1] == year + a));
        Assert.Contains("请选择修改项目", (await list.Click("btnModify")).Html);
        Assert.Contains("请先选择要删除的序号", (await list.Click("btnDelete")).Html);
        Page two = await list.Click("btnModify", BasicPages.Tick(list, year + a, year + b));
        Assert.Contains("请不要多选", two.Html);
        Assert.DoesNotContain("dialog('open')", two.Html);

        Page edit = await list.Click("btnModify", BasicPages.Tick(list, year + b));
        // The duplicate check is made against the other term of the same year.
        Page refused = await edit.PostBack("LinkButton1", changes: new() { ["ter_name"] = a });
        Assert.Contains("学期信息已存在，请不要重复添加!!!", refused.Html);

        // Saving a term with "current" unticked leaves the current term as it was.
        string current = Current(list);
        Assert.NotNull(current);
        // The edit page is posted again: Submit rebuilds the fields from that page's own HTML, so
        // this is a second save from the same dialog with is_Ter left unticked.
        Assert.Contains("修改成功!!", (await edit.PostBack("LinkButton1", changes: new() { ["ter_name"] = b + "改" })).Html);
        Assert.Equal(current, Current(await BasicPages.Last(await Site.Admin().Get("N25_Basic_Term.aspx"))));

        // list was read before the rename, but its checkbox names still point at those rows, so
        // both terms are deleted and counted as 2.
        Assert.Contains("共有2条记录被删除!", (await list.Click("btnDelete", BasicPages.Tick(list, year + a, year + b))).Html);
        await BasicPages.DeleteYear(year);
    }
}

// Classes: the list (N25_Basicl_Class.aspx), the batch add (N25_Basicl_Class_Add.aspx) and the
// edit (N25_Basicl_Class_Modify.aspx).
public class ClassTests
{
    // Generates count rows on the add page, removes the rows numbered in removed, puts every row
    // in the grade and saves.
    static async Task<Page> AddClasses(string grade, int count, params int[] removed)
    {
        // Button1 with d1 = count renders that many rows to fill in.
        Page add = await Site.Admin().Get("N25_Basicl_Class_Add.aspx");
        Page rows = await add.Click("Button1", new() { ["d1"] = count.ToString() });
        foreach (int n in removed)
        {
            // Each removal is its own postback, and the next removal reads the response, which is
            // why rows is replaced each time.
            rows = await rows.PostBack(RemoveLink(rows, n));
        }
        string gradeId = rows.Option("nianji", grade);
        // Sets every row's grade select (names ending in $nianji) to the grade's value; the other
        // fields are posted as the page has them.
        Dictionary<string, string> fields = rows.Fields().Keys.Where(k => k.EndsWith("$nianji")).ToDictionary(k => k, k => gradeId);
        return await rows.Click("Button3", fields);
    }

    // The postback target of the remove link of the row numbered n on the add page.
    static string RemoveLink(Page rows, int n)
    {
        // Matches one cell (no </td> inside it) that holds the text box value "(n)班" followed by a
        // __doPostBack whose target ends in $LinkButton1; Singleline lets the cell span lines, and
        // an empty string comes back when no row matches.
        return Regex.Match(rows.Html, "<td>(?:(?!</td>).)*value=\"\\(" + n + "\\)班\"(?:(?!</td>).)*__doPostBack\\(&#39;([^&]*\\$LinkButton1)&#39;", RegexOptions.Singleline).Groups[1].Value;
    }

    // Deletes this grade's classes, last page first, then the grade.
    static async Task DeleteAll(string grade)
    {
        // Each pass deletes the grade's classes shown on the current last page and then reads the
        // list again; the loop stops as soon as a pass finds none.
        for (int i = 0; i < 3; i++)
        {
            Page list = await BasicPages.Last(await Site.Admin().Get("N25_Basicl_Class.aspx"));
            // Length > 1 skips rows without a second cell.
            string[] mine = list.Rows().Where(r => r.Length > 1 && r[1].StartsWith(grade)).Select(r => r[1]).ToArray();
            if (mine.Length == 0) break;
            // The message count must equal the number of ticked rows.
            Assert.Contains("共有" + mine.Length + "条记录被删除!", (await list.Click("btnDelete", BasicPages.Tick(list, mine))).Html);
        }
        await BasicPages.DeleteGrade(grade);
    }

    [Fact]
    public async Task Add_a_batch_page_edit_and_delete_classes()
    {
        string grade = Site.Unique("年级");
        await BasicPages.AddGrade(grade);

        // 22 rows, the second removed: 21 classes, one more than a page.
        Page add = await (await Site.Admin().Get("N25_Basicl_Class_Add.aspx")).Click("Button1", new() { ["d1"] = "22" });
        Assert.Equal(22, Regex.Matches(add.Html, "\\$TextBox1\"").Count);
        Assert.Contains("value=\"07\"", add.Html);
        // Removing row 2 of 22 leaves 21 classes, and the remaining rows keep their own numbers.
        Page saved = await AddClasses(grade, 22, 2);
        Assert.Contains("添加成功!!", saved.Html);

        Page first = await Site.Admin().Get("N25_Basicl_Class.aspx");
        // The first page is full at 20 rows and, running oldest first, lacks class (22).
        Assert.Equal(20, first.Rows().Count);
        Assert.DoesNotContain(first.Rows(), r => r[1] == grade + "(22)班");
        Page list = await BasicPages.Last(first);
        Assert.Contains(list.Rows(), r => r[1] == grade + "(22)班" && r[2] == "22");
        Page all = await Site.Admin().Get("N25_Basicl_Class.aspx");
        // The removed row (2) must appear on neither the first nor the last page.
        Assert.DoesNotContain((await BasicPages.Last(all)).Rows().Concat(all.Rows()), r => r[1] == grade + "(2)班");

        Page go = await list.Click("btnModify", BasicPages.Tick(list, grade + "(22)班"));
        // Modify answers with a redirect to the edit page; the client does not follow redirects,
        // so the Location is fetched next.
        Assert.Matches(@"^/N25_Basicl_Class_Modify\.aspx\?id=\d+$", go.Location);
        Page edit = await Site.Admin().Get(go.Location);
        Assert.Contains("value=\"(22)班\"", edit.Html);
        // The Gread select must preselect the class's grade.
        Assert.Contains("selected=\"selected\" value=\"" + edit.Option("Gread", grade) + "\"", edit.Html);
        Assert.Contains("修改成功!!", (await edit.Click("Button1", new() { ["TextBox1"] = "(99)班", ["TextBox2"] = "99" })).Html);

        list = await BasicPages.Last(await Site.Admin().Get("N25_Basicl_Class.aspx"));
        Assert.Contains(list.Rows(), r => r[1] == grade + "(99)班" && r[2] == "99");
        Page deleted = await list.Click("btnDelete", BasicPages.Tick(list, grade + "(99)班"));
        Assert.Contains("共有1条记录被删除!", deleted.Html);
        Assert.DoesNotContain(deleted.Rows(), r => r[1] == grade + "(99)班");

        await DeleteAll(grade);
    }

    [Fact]
    public async Task Each_user_removes_rows_from_the_list_they_generated()
    {
        Page mine = await (await Site.Admin().Get("N25_Basicl_Class_Add.aspx")).Click("Button1", new() { ["d1"] = "3" });
        // A second browser, with cookies of its own, generates 5 rows while the first one's 3 are
        // still open.
        await (await Site.Admin().Get("N25_Basicl_Class_Add.aspx")).Click("Button1", new() { ["d1"] = "5" });
        Page removed = await mine.PostBack(RemoveLink(mine, 1));
        // The removal leaves 2 of the first browser's 3 rows, not 4 of 5, so the generated rows
        // are not shared between the two browsers.
        Assert.Equal(2, Regex.Matches(removed.Html, "\\$TextBox1\"").Count);
        Assert.DoesNotContain("value=\"(1)班\"", removed.Html);
    }

    [Fact]
    public async Task A_duplicate_name_in_a_grade_and_a_wrong_choice_of_rows_are_refused()
    {
        string grade = Site.Unique("年级");
        await BasicPages.AddGrade(grade);
        Assert.Contains("添加成功!!", (await AddClasses(grade, 2)).Html);

        Page again = await AddClasses(grade, 1);
        Assert.Contains("抱歉您输入的班级:(1)班已存在!!!", again.Html);
        // The batch is refused as a whole: no success text at all.
        Assert.DoesNotContain("添加成功", again.Html);

        Page list = await BasicPages.Last(await Site.Admin().Get("N25_Basicl_Class.aspx"));
        Assert.Equal(1, list.Rows().Count(r => r[1] == grade + "(1)班"));
        Assert.Contains("请选择修改项目", (await list.Click("btnModify")).Html);
        Assert.Contains("请先选择要删除的序号", (await list.Click("btnDelete")).Html);
        Page two = await list.Click("btnModify", BasicPages.Tick(list, grade + "(1)班", grade + "(2)班"));
        Assert.Contains("请不要多选", two.Html);
        // A multiple choice gives no redirect to the edit page.
        Assert.Null(two.Location);

        Page go = await list.Click("btnModify", BasicPages.Tick(list, grade + "(2)班"));
        Page edit = await Site.Admin().Get(go.Location);
        Page refused = await edit.Click("Button1", new() { ["TextBox1"] = "(1)班" });
        Assert.Contains(grade + "(1)班的记录已存在!!", refused.Html);
        list = await BasicPages.Last(await Site.Admin().Get("N25_Basicl_Class.aspx"));
        // The refused rename leaves (2) in the list.
        Assert.Contains(list.Rows(), r => r[1] == grade + "(2)班");

        await DeleteAll(grade);
    }
}
