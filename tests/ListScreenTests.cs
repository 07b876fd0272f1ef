using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

// The five same-shaped list screens (award types, departments, grades, award levels, award
// grades): a list paged and sorted through PagingHelper, add and edit in the #div_win dialog,
// delete of the ticked rows.
public class ListScreenTests
{
    static async Task<Page> Add(Page list, string nameField, string name)
    {
        Page dialog = await list.Click("btnAdd");
        Page added = await dialog.PostBack("LinkButton1", changes: new() { [nameField] = name });
        Assert.Contains("添加成功!!!", added.Html);
        return added;
    }

    [Theory]
    [InlineData("N25_Type.aspx", "LB_Name")]
    [InlineData("N25_Basic_Department.aspx", "DepName")]
    [InlineData("N25_Basic_Grade.aspx", "GraName")]
    [InlineData("N25_JiBie.aspx", "JB_Name")]
    [InlineData("N25_DengJi.aspx", "DJ_Name")]
    public async Task Add_edit_and_delete_a_row(string page, string nameField)
    {
        string name = Site.Unique("项");
        Page added = await Add(await Site.Admin().Get(page), nameField, name);
        Assert.Contains(added.Rows(), r => r.Contains(name));

        Page edit = await added.Click("btnModify", new() { [added.CheckBoxOf(name)] = "on" });
        Assert.Contains("$('#div_win').dialog('open');", edit.Html);
        Assert.Contains("value=\"" + name + "\"", edit.Html);
        Page edited = await edit.PostBack("LinkButton1", changes: new() { [nameField] = name + "改" });
        Assert.Contains("记录修改成功!!", edited.Html);
        Assert.Contains(edited.Rows(), r => r.Contains(name + "改"));

        Page deleted = await edited.Click("btnDelete", new() { [edited.CheckBoxOf(name + "改")] = "on" });
        Assert.Contains("共有1条记录被删除!", deleted.Html);
        Assert.DoesNotContain(deleted.Rows(), r => r.Contains(name));
    }

    // Rows b, a, c added in that order list newest first (c, a, b); a click on the name header
    // sorts ascending and marks it ▲, a second click descending with ▼. Modify wants exactly one
    // ticked row. Shown on one of the five screens, whose code is the same.
    [Fact]
    public async Task Sorting_marks_the_header_and_modify_wants_one_ticked_row()
    {
        string g = Site.Unique("0");
        string a = g + "a", b = g + "b", c = g + "c";
        Page list = await Site.Admin().Get("N25_JiBie.aspx");
        foreach (string name in new[] { b, a, c }) list = await Add(list, "JB_Name", name);
        Assert.Equal(new[] { c, a, b }, Mine(list, g));

        Page up = await list.PostBack("GridView1", "Sort$JB_Name");
        Assert.Equal(new[] { a, b, c }, Mine(up, g));
        Assert.Contains("级别名称 ▲</a>", up.Html);
        Assert.Contains("添加时间</a>", up.Html);

        Page down = await up.PostBack("GridView1", "Sort$JB_Name");
        Assert.Equal(new[] { c, b, a }, Mine(down, g));
        Assert.Contains("级别名称 ▼</a>", down.Html);

        Page none = await down.Click("btnModify");
        Assert.Contains("jAlert('请选择修改项目','提示')", none.Html);
        Assert.DoesNotContain("dialog('open')", none.Html);

        Page two = await down.Click("btnModify", new() { [down.CheckBoxOf(a)] = "on", [down.CheckBoxOf(b)] = "on" });
        Assert.Contains("jAlert('请不要多选','提示')", two.Html);
        Assert.DoesNotContain("dialog('open')", two.Html);

        Page deleted = await down.Click("btnDelete", new() { [down.CheckBoxOf(a)] = "on", [down.CheckBoxOf(b)] = "on", [down.CheckBoxOf(c)] = "on" });
        Assert.Contains("共有3条记录被删除!", deleted.Html);
        Assert.Empty(Mine(deleted, g));
    }

    static string[] Mine(Page page, string prefix)
    {
        return page.Rows().Select(r => r.Length > 1 ? r[1] : "").Where(n => n.StartsWith(prefix)).ToArray();
    }
}
