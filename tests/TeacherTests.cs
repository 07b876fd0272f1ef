/*
 * Drives the teacher list screen as the admin. A button click opens the add or edit dialog,
 * LinkButton1 posts it back, and each outcome is read from the message and the grid rows. Logins
 * and names come from Unique because the database is shared. The tests that add a teacher delete
 * it again by ticking its row. NewRestricted is also called by the rights tests: it creates a type
 * 0 teacher and finds its id by name in the rights page's teacher list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

// Teachers and their accounts (N25_Teachar_Basic.aspx, data through JalbeLio.N25_Teachar_Basic).
public class TeacherTests
{
    /// <summary>
    /// The message shown when a login name is already in use, both on add and on edit.
    /// </summary>
    const string Taken = "用户信息已存在，请不要重复添加!!!";

    // The value of the seeded department 校长办公室 in the page's department list.
    static string SeededDep(Page page)
    {
        // Gives an empty string when no such option exists, because a failed Match has empty
        // groups.
        return Regex.Match(page.Html, "<option[^>]*value=\"(\\d+)\"[^>]*>校长办公室</option>").Groups[1].Value;
    }

    static Dictionary<string, string> Teacher(Page page, string login, string name)
    {
        // Tea_type 0 is listed as 按权限设置 and 1 as 全部权限.
        return new() { ["Tea_Dep"] = SeededDep(page), ["TeaItemNO"] = login, ["Teapwd"] = "pw1", ["TeaName"] = name, ["TeaEmail"] = login + "@school.test", ["Tea_type"] = "0" };
    }

    // A Tea_type 0 teacher of the seeded department, made on this screen; returns its TeaId as the
    // rights page's teacher list gives it, and its name.
    public static async Task<(string id, string name)> NewRestricted()
    {
        string name = Site.Unique("受限");
        Page dialog = await (await Site.Admin().Get("N25_Teachar_Basic.aspx")).Click("btnAdd");
        Page added = await dialog.PostBack("LinkButton1", changes: new()
        {
            ["Tea_Dep"] = dialog.Option("Tea_Dep", "校长办公室"), ["TeaItemNO"] = name, ["Teapwd"] = "pw", ["TeaName"] = name, ["TeaEmail"] = "", ["Tea_type"] = "0",
        });
        Assert.Contains("添加成功!!!", added.Html);
        // The id is read from the rights page's Tea list and matched by the unique name.
        return ((await Site.Admin().Get("admin/N25_quanxian.aspx")).Option("Tea", name), name);
    }

    static async Task<Page> Add(Page list, string login, string name)
    {
        Page dialog = await list.Click("btnAdd");
        // The department value is taken from the list page, not from the dialog.
        return await dialog.PostBack("LinkButton1", changes: Teacher(list, login, name));
    }

    [Fact]
    public async Task Add_edit_and_delete_a_teacher()
    {
        string login = Site.Unique("t"), name = Site.Unique("师");
        Page added = await Add(await Site.Admin().Get("N25_Teachar_Basic.aspx"), login, name);
        Assert.Contains("添加成功!!!", added.Html);
        string[] row = added.Rows().Single(r => r.Contains(login));
        // Skip(1) leaves out the first cell, so the remaining cells must be login, name,
        // department, e-mail and type label, in that order.
        Assert.Equal(new[] { login, name, "校长办公室", login + "@school.test", "按权限设置" }, row.Skip(1));

        Page edit = await added.Click("btnModify", new() { [added.CheckBoxOf(login)] = "on" });
        Assert.Contains("value=\"" + name + "\"", edit.Html);
        // The edit dialog shows the stored password as its value.
        Assert.Contains("value=\"pw1\"", edit.Html);
        Page edited = await edit.PostBack("LinkButton1", changes: new() { ["TeaName"] = name + "改", ["Tea_type"] = "1" });
        Assert.Contains("记录修改成功!!", edited.Html);
        Assert.Contains(edited.Rows(), r => r.Contains(name + "改") && r.Contains("全部权限"));

        Page deleted = await edited.Click("btnDelete", new() { [edited.CheckBoxOf(login)] = "on" });
        Assert.Contains("共有1条记录被删除!", deleted.Html);
        Assert.DoesNotContain(deleted.Rows(), r => r.Contains(login));
    }

    [Fact]
    public async Task A_login_name_in_use_is_refused_on_add_and_on_edit()
    {
        Page list = await Site.Admin().Get("N25_Teachar_Basic.aspx");
        string refusedName = Site.Unique("师");
        // The login admin already exists, so the add is refused, and a search afterwards finds no
        // row with the refused name.
        Page refused = await Add(list, "admin", refusedName);
        Assert.Contains(Taken, refused.Html);
        Assert.DoesNotContain((await refused.Click("Button3", new() { ["name"] = refusedName })).Rows(), r => r.Contains(refusedName));

        string login = Site.Unique("t");
        Page added = await Add(list, login, Site.Unique("师"));
        Page edit = await added.Click("btnModify", new() { [added.CheckBoxOf(login)] = "on" });
        // Saving with the teacher's own login unchanged must not count as a clash.
        Page kept = await edit.PostBack("LinkButton1", changes: new() { ["TeaEmail"] = "same@school.test" });
        Assert.Contains("记录修改成功!!", kept.Html);
        Page edit2 = await kept.Click("btnModify", new() { [kept.CheckBoxOf(login)] = "on" });
        Page taken = await edit2.PostBack("LinkButton1", changes: new() { ["TeaItemNO"] = "admin" });
        Assert.Contains(Taken, taken.Html);
        Page after = await Site.Admin().Get("N25_Teachar_Basic.aspx");
        Assert.Contains(after.Rows(), r => r.Contains(login));
        // The teacher keeps its login after the refused edit, so its row can still be found and
        // deleted.
        await after.Click("btnDelete", new() { [after.CheckBoxOf(login)] = "on" });
    }

    [Fact]
    public async Task The_search_by_department_and_name_narrows_the_list()
    {
        string login = Site.Unique("t"), name = Site.Unique("师");
        Page list = await Add(await Site.Admin().Get("N25_Teachar_Basic.aspx"), login, name);
        // More than one row shows that the list is unfiltered before the search.
        Assert.True(list.Rows().Count > 1);

        Page byName = await list.Click("Button3", new() { ["name"] = name });
        Assert.Equal(new[] { login }, byName.Rows().Select(r => r[1]));
        Assert.Contains("<span id=\"recordcount\">1</span>", byName.Html);

        // The name from the previous search stays in the posted fields, so both filters apply.
        Page byBoth = await byName.Click("Button3", new() { ["dep"] = SeededDep(list) });
        Assert.Equal(new[] { login }, byBoth.Rows().Select(r => r[1]));

        // Clearing the name leaves only the department filter, so every row's fourth cell must
        // read 校长办公室.
        Page byDep = await byBoth.Click("Button3", new() { ["name"] = "" });
        Assert.Contains(byDep.Rows(), r => r[1] == login);
        Assert.All(byDep.Rows(), r => Assert.Equal("校长办公室", r[3]));

        await byDep.Click("btnDelete", new() { [byDep.CheckBoxOf(login)] = "on" });
    }
}
