using System.Linq;
using System.Threading.Tasks;

// Award types (N25_Type.aspx, data through JalbeLio.N25_Type).
public class AwardTypeTests
{
    [Fact]
    public async Task Add_edit_and_delete_an_award_type()
    {
        string name = "类别" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
        Page list = await Site.Admin().Get("N25_Type.aspx");
        Page dialog = await list.Click("btnAdd");
        Page added = await dialog.PostBack("LinkButton1", changes: new() { ["LB_Name"] = name });
        Assert.Contains("添加成功!!!", added.Html);
        Assert.Contains(added.Rows(), r => r.Contains(name));

        Page edit = await added.Click("btnModify", new() { [added.CheckBoxOf(name)] = "on" });
        Assert.Contains("value=\"" + name + "\"", edit.Html);
        Page edited = await edit.PostBack("LinkButton1", changes: new() { ["LB_Name"] = name + "改" });
        Assert.Contains("记录修改成功!!", edited.Html);

        Page deleted = await edited.Click("btnDelete", new() { [edited.CheckBoxOf(name + "改")] = "on" });
        Assert.Contains("共有1条记录被删除!", deleted.Html);
        Assert.DoesNotContain(deleted.Rows(), r => r.Contains(name + "改"));
    }
}
