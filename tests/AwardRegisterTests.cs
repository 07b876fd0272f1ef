/*
 * Drives the award register through the site as the admin and as a restricted teacher, reading
 * results from the rendered rows and alert text. Kinds creates one award type, level and grade,
 * and every test shares them. Adding goes AddDialog then Save: the department postback has to come
 * first so that the teacher list is filled. Search clicks Button5 with changed fields, and Delete
 * ticks rows by name and checks the count in the message. Each test names its rows with
 * Site.Unique and deletes them before it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

// The award register (N25_HuoJiang.aspx, data through JalbeLio.N25_HuoJiang, lists and search SQL
// from Cyvinia.quanxian): add, search, edit, audit, delete; a restricted teacher's own awards.
public class AwardRegisterTests
{
    /// <summary>
    /// Used as the option text of the department selects and as the department cell expected in a
    /// row.
    /// </summary>
    const string Dep = "校长办公室"; // the seeded department, also the admin's (TeaId 1)

    /// <summary>
    /// The lazy, single-line match stops at the first closing select tag. If no select has this
    /// name, the group is empty and the result is an empty array.
    /// </summary>
    static string[] OptionTexts(Page page, string select)
    {
        Match m = Regex.Match(page.Html, "<select name=\"" + select + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
        return Regex.Matches(m.Groups[1].Value, "<option[^>]*>([^<]*)</option>").Select(o => o.Groups[1].Value).ToArray();
    }

    // An award type, level and grade, made once on their own screens.
    static readonly Lazy<Task<string[]>> Kinds = new Lazy<Task<string[]>>(async () =>
    {
        // Wrapping the Task in Lazy makes the three screens run once. Every caller awaits the same
        // task, so a failure here faults all later awaits too.
        string[] names = { Site.Unique("类"), Site.Unique("级"), Site.Unique("等") };
        // Each pair is a screen and its name field, in the same order as names. Save reads them as
        // kinds[0] type, kinds[1] level and kinds[2] grade.
        string[][] screens = { new[] { "N25_Type.aspx", "LB_Name" }, new[] { "N25_JiBie.aspx", "JB_Name" }, new[] { "N25_DengJi.aspx", "DJ_Name" } };
        for (int i = 0; i < 3; i++)
        {
            Page dialog = await (await Site.Admin().Get(screens[i][0])).Click("btnAdd");
            Page added = await dialog.PostBack("LinkButton1", changes: new() { [screens[i][1]] = names[i] });
            Assert.Contains("添加成功!!!", added.Html);
        }
        return names;
    });

    // The dialog's department chosen: its teacher list filled.
    static async Task<Page> AddDialog(Page list)
    {
        Page dialog = await list.Click("btnAdd");
        // Posting back HJ_Dep with the option value of Dep refreshes the dialog, so HJ_Teaid holds
        // that department's teachers before Save sets it.
        return await dialog.PostBack("HJ_Dep", changes: new() { ["HJ_Dep"] = dialog.Option("HJ_Dep", Dep) });
    }

    static async Task<Page> Save(Page dialog, string teaid, string name, string date, string from = "教育局")
    {
        // Awaiting Kinds first ensures the three options exist before dialog.Option looks up their
        // values by text.
        string[] kinds = await Kinds.Value;
        return await dialog.PostBack("LinkButton1", changes: new()
        {
            ["HJ_Teaid"] = teaid, ["HJ_Typeid"] = dialog.Option("HJ_Typeid", kinds[0]), ["HJ_JBid"] = dialog.Option("HJ_JBid", kinds[1]),
            ["HJ_DJid"] = dialog.Option("HJ_DJid", kinds[2]), ["HJ_Name"] = name, ["HJ_from"] = from, ["HJ_Time"] = date, ["HJ_BK"] = "备注",
        });
    }

    static async Task<Page> AddAward(Page list, string teaid, string name, string date, string from = "教育局")
    {
        Page added = await Save(await AddDialog(list), teaid, name, date, from);
        Assert.Contains("添加成功!!!", added.Html);
        return added;
    }

    static Task<Page> Search(Page page, Dictionary<string, string> changes) { return page.Click("Button5", changes); }

    /// <summary>
    /// Cell 3 is the award name. Rows with four or fewer cells are skipped.
    /// </summary>
    static string[] Names(Page page) { return page.Rows().Where(r => r.Length > 3).Select(r => r[3]).ToArray(); }

    static async Task Delete(Page page, params string[] names)
    {
        // One checkbox per name. ToDictionary throws if two names map to the same box.
        Dictionary<string, string> ticks = names.ToDictionary(n => page.CheckBoxOf(n), n => "on");
        Page deleted = await page.Click("btnDelete", ticks);
        Assert.Contains("共有" + names.Length + "条记录被删除!", deleted.Html);
    }

    [Fact]
    public async Task Add_find_edit_audit_and_delete_an_award()
    {
        string name = Site.Unique("奖"), from = Site.Unique("单位");
        string[] kinds = await Kinds.Value;
        Page added = await AddAward(await Site.Admin().Get("N25_HuoJiang.aspx"), "1", name, "2025-03-04", from);
        // Single fails unless exactly one row contains the name.
        string[] row = added.Rows().Single(r => r.Contains(name));
        // Cell 0 is skipped. Cells 1 to 8 are teacher, department, name, source, type, level,
        // grade and date.
        Assert.Equal(new[] { "管理员", Dep, name, from, kinds[0], kinds[1], kinds[2], "2025-03-04" }, row.Skip(1).Take(8));
        Assert.NotEqual("", row[9]); // filed under the current term
        // Skip(10) compared to two values means the row must have exactly twelve cells: audit
        // state and remark.
        Assert.Equal(new[] { "未审核", "备注" }, row.Skip(10));

        // The department is picked first, by postback, before the other filters are sent.
        Page dep = await added.PostBack("DropDownList1", changes: new() { ["DropDownList1"] = added.Option("DropDownList1", Dep) });
        // TextBox1 gets the name without its first character, so the search must match part of a
        // name.
        Page found = await Search(dep, new()
        {
            ["DropDownList2"] = "1", ["leibie"] = dep.Option("leibie", kinds[0]), ["jibie"] = dep.Option("jibie", kinds[1]),
            ["dengji"] = dep.Option("dengji", kinds[2]), ["TextBox1"] = name.Substring(1), ["TextBox2"] = from,
            ["time1"] = "2025-03-01", ["time2"] = "2025-03-31",
        });
        Assert.Equal(new[] { name }, Names(found));

        // Exactly one row is ticked, because modify opens the dialog only then.
        Page edit = await found.Click("btnModify", new() { [found.CheckBoxOf(name)] = "on" });
        Assert.Contains("value=\"" + name + "\"", edit.Html);
        Assert.Contains("value=\"2025-03-04\"", edit.Html);
        Page edited = await edit.PostBack("LinkButton1", changes: new() { ["HJ_Name"] = name + "改", ["HJ_Time"] = "2025-03-05" });
        Assert.Contains("记录修改成功!!", edited.Html);
        Assert.Contains(edited.Rows(), r => r[3] == name + "改" && r[8] == "2025-03-05");

        Page audited = await edited.Click("btn_check", new() { [edited.CheckBoxOf(name + "改")] = "on" });
        Assert.Contains("jAlert('审核成功!!'", audited.Html);
        // Cell 10 holds the audit state.
        Assert.Equal("已审核", audited.Rows().Single(r => r.Contains(name + "改"))[10]);
        Page cancelled = await audited.Click("Button3", new() { [audited.CheckBoxOf(name + "改")] = "on" });
        Assert.Contains("jAlert('取消审核成功!!'", cancelled.Html);
        Assert.Equal("未审核", cancelled.Rows().Single(r => r.Contains(name + "改"))[10]);

        await Delete(cancelled, name + "改");
        Assert.Empty(Names(await Search(cancelled, null)));
    }

    // A Tea_type 0 teacher of the seeded department, made on the teachers screen and granted the
    // award register with all its buttons on the rights screen; returns TeaId and name.
    static async Task<(string id, string name)> RestrictedTeacher()
    {
        var (id, name) = await TeacherTests.NewRestricted();
        Page rights = await Site.Admin().Get("admin/N25_quanxian.aspx");
        Page tree = await Site.Admin().Get("menu.ashx?act=tree&teaid=" + id);
        // Group 1 is the menu group id and group 2 the screen id, both taken from the screen's
        // checkbox name.
        Match screen = Regex.Match(tree.Html, "name='ck_(\\d+)_(\\d+)'/> 获奖登记");
        string g = screen.Groups[1].Value, s = screen.Groups[2].Value;
        Dictionary<string, string> boxes = new() { ["Tea"] = id, ["zoor_" + g] = "true", ["ck_" + g + "_" + s] = "true" };
        // Only child boxes whose id names this screen are ticked.
        foreach (Match c in Regex.Matches(tree.Html, "id='child_" + s + "' [^>]*name='child_\\d+_(\\d+)'"))
        {
            boxes["child_" + g + "_" + c.Groups[1].Value] = "true";
        }
        // Three fixed entries (Tea, zoor and ck) plus six child boxes, one per button.
        Assert.Equal(9, boxes.Count); // 查看 添加 修改 删除 审核 取消审核
        Assert.Contains("权限添加成功!!!", (await rights.Click("Button1", boxes)).Html);
        return (id, name);
    }

    [Fact]
    public async Task A_restricted_teacher_sees_and_files_only_their_own_awards_and_cannot_tick_audited_ones()
    {
        var teacher = await RestrictedTeacher();
        string prefix = Site.Unique("奖"), mine = prefix + "甲", others = prefix + "乙";
        await AddAward(await Site.Admin().Get("N25_HuoJiang.aspx"), "1", others, "2025-04-01");

        Page list = await Site.As(teacher.id, "2").Get("N25_HuoJiang.aspx");
        // The admin's award exists already, but the teacher's list shows none of it.
        Assert.Empty(Names(list));
        Page dialog = await AddDialog(list);
        // The teacher's dialog offers only the placeholder and the seeded department, and only the
        // teacher as a name.
        Assert.Equal(new[] { "请选择部门...", Dep }, OptionTexts(dialog, "HJ_Dep"));
        Assert.Equal(new[] { teacher.name }, OptionTexts(dialog, "HJ_Teaid"));
        Page added = await Save(dialog, teacher.id, mine, "2025-04-02");
        Assert.Contains("添加成功!!!", added.Html);
        Assert.Equal(new[] { mine }, Names(added));
        Assert.Equal(teacher.name, added.Rows()[0][1]);

        // audited by the admin: the teacher's box of that row is disabled, the admin's is not
        Page admin = await Search(await Site.Admin().Get("N25_HuoJiang.aspx"), new() { ["TextBox1"] = mine });
        Page audited = await admin.Click("btn_check", new() { [admin.CheckBoxOf(mine)] = "on" });
        // In the admin's view the audited row's checkbox stays enabled.
        Assert.DoesNotContain("disabled", audited.RowHtml(mine));
        Page seen = await Site.As(teacher.id, "2").Get("N25_HuoJiang.aspx");
        // The pattern accepts the disabled attribute either before or after the name ending in
        // $checkbox1.
        Assert.Matches("<input[^>]*disabled=\"disabled\"[^>]*\\$checkbox1\"|<input[^>]*\\$checkbox1\"[^>]*disabled=\"disabled\"", seen.RowHtml(mine));

        // Searching by the shared prefix puts both awards on one page, so one delete can tick
        // both.
        await Delete(await Search(audited, new() { ["TextBox1"] = prefix }), mine, others);
    }

    [Fact]
    public async Task The_date_range_and_audit_state_filters_narrow_the_list()
    {
        string prefix = Site.Unique("奖"), early = prefix + "早", late = prefix + "晚";
        Page list = await Site.Admin().Get("N25_HuoJiang.aspx");
        await AddAward(list, "1", early, "2001-02-03");
        // Both adds start from the same first list page. The search by prefix then shows the two
        // rows in the order late, early.
        Page both = await Search(await AddAward(list, "1", late, "2001-06-07"), new() { ["TextBox1"] = prefix });
        Assert.Equal(new[] { late, early }, Names(both));

        // The range from 2001-01-01 to 2001-03-01 holds early's date 2001-02-03 but not late's
        // 2001-06-07.
        Assert.Equal(new[] { early }, Names(await Search(both, new() { ["time1"] = "2001-01-01", ["time2"] = "2001-03-01" })));
        Assert.Equal(new[] { late }, Names(await Search(both, new() { ["time2"] = "2001-06-07" })));

        Page audited = await both.Click("btn_check", new() { [both.CheckBoxOf(early)] = "on" });
        // A check value of 1 selects audited rows and 0 unaudited ones. Only early was audited.
        Assert.Equal(new[] { early }, Names(await Search(audited, new() { ["check"] = "1" })));
        Assert.Equal(new[] { late }, Names(await Search(audited, new() { ["check"] = "0" })));

        await Delete(audited, early, late);
    }
}
