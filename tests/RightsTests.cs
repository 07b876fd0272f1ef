/*
 * Grants a new restricted teacher the award types screen and its add button through the admin
 * rights page. It then checks the grant from both sides: the admin's tree for that teacher reads
 * the three boxes back ticked, and the teacher's own session sees only that button, is refused the
 * rights page, and gets one menu group and one page. The box names are read out of the tree HTML
 * before they are posted.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

// Rights of a restricted teacher (admin/N25_quanxian.aspx, Cyvinia.N25_QuanXian) and how they
// hold on the pages (quanxian.start_index1) and in the menu (menu.ashx, load_man_nav / load_qx).
public class RightsTests
{
    private static Task<Page> Tree(string teaid) { return Site.Admin().Get("menu.ashx?act=tree&teaid=" + teaid); }

    // The award types screen in the tree: the names of its group, screen and add-button boxes.
    private static (string group, string screen, string add) AwardTypeBoxes(Page tree)
    {
        // Group 1 is the group id and group 2 the screen id, so a match of ck_7_12 gives the boxes
        // zoor_7 and ck_7_12.
        Match screen = Regex.Match(tree.Html, "name='ck_(\\d+)_(\\d+)'/> 获奖类别");
        string g = screen.Groups[1].Value, s = screen.Groups[2].Value;
        // The add box is located by its id, child_ plus the screen id, which ties it to this
        // screen; its name, child_ plus the group id plus a number, is what gets posted.
        Match add = Regex.Match(tree.Html, "id='child_" + s + "' onclick='[^']*' name='(child_" + g + "_\\d+)'/>添加");
        Assert.True(screen.Success && add.Success, "the tree lacks 获奖类别 / 添加");
        return ("zoor_" + g, "ck_" + g + "_" + s, add.Groups[1].Value);
    }

    private static bool Ticked(Page tree, string box)
    {
        // A box counts as ticked only when checked='true' comes before its name inside the same
        // tag.
        return Regex.IsMatch(tree.Html, "<input[^>]*checked='true'[^>]*name='" + box + "'");
    }

    // Grants the award types screen with its add button only, as the ticked boxes post it.
    private static async Task<Page> GrantAwardTypeAdd(string teaid, (string group, string screen, string add) boxes)
    {
        Page rights = await Site.Admin().Get("admin/N25_quanxian.aspx");
        // The three boxes are set to true on top of the page's own fields, and Button1 is sent as
        // the pressed button.
        return await rights.Click("Button1", new()
        {
            ["Tea"] = teaid, [boxes.group] = "true", [boxes.screen] = "true", [boxes.add] = "true",
        });
    }

    [Fact]
    public async Task Granted_screen_and_button_are_saved_and_read_back_ticked()
    {
        string teaid = (await TeacherTests.NewRestricted()).id;
        Page empty = await Tree(teaid);
        Assert.DoesNotContain("checked='true'", empty.Html);
        var boxes = AwardTypeBoxes(empty);

        Page saved = await GrantAwardTypeAdd(teaid, boxes);
        Assert.Contains("权限添加成功!!!", saved.Html);
        Page tree = await Tree(teaid);
        Assert.True(Ticked(tree, boxes.group) && Ticked(tree, boxes.screen) && Ticked(tree, boxes.add));
        // Exactly three ticks shows that nothing beyond the grant was saved.
        Assert.Equal(3, Regex.Matches(tree.Html, "checked='true'").Count);
    }

    [Fact]
    public async Task A_restricted_teacher_gets_only_the_granted_screen_button_and_menu()
    {
        string teaid = (await TeacherTests.NewRestricted()).id;
        await GrantAwardTypeAdd(teaid, AwardTypeBoxes(await Tree(teaid)));
        // Signs in with user type 2, where Admin uses 1.
        Site teacher = Site.As(teaid, "2");

        Page types = await teacher.Get("N25_Type.aspx");
        Assert.Contains("id=\"btnAdd\"", types.Html);
        Assert.DoesNotContain("id=\"btnModify\"", types.Html);
        Assert.DoesNotContain("id=\"btnDelete\"", types.Html);

        Page refused = await teacher.Get("admin/N25_quanxian.aspx");
        Assert.Contains("抱歉,你无权访问此页面！！", refused.Html);
        Assert.DoesNotContain("Button1", refused.Html);

        Page nav = await teacher.Get("menu.ashx?act=nav");
        // The teacher's nav may show only the 获奖管理 group, and qx must list N25_Type.aspx as its
        // sole page.
        Assert.Equal(new[] { "获奖管理" }, Regex.Matches(nav.Html, "class='bg_image'>([^<]*)<").Select(m => m.Groups[1].Value));
        Page qx = await teacher.Get("menu.ashx?act=qx");
        Assert.Equal(new[] { "N25_Type.aspx" }, Regex.Matches(qx.Html, "\"tea2\"\\s*:\\s*\"([^\"]*)\"").Select(m => m.Groups[1].Value));
    }
}
