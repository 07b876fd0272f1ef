/*
 * Checks login refusals, the cookie check on pages and on the menu handler, what the signed-in
 * account is shown, and the cookies that logout expires. Unsigned requests use a fresh Site, while
 * Site.Admin and Site.As supply signed cookies.
 */
using System.Linq;
using System.Threading.Tasks;

// Log in, log out, the frames and the menu (index_login, logout1, index, leftframe).
public class LoginTests
{
    [Fact]
    public async Task Login_refuses_the_placeholder_user_type_and_a_missing_captcha()
    {
        Page login = await new Site().Get("index_login.aspx");
        // enter.x is the image button, so Submit posts it as "1" next to enter.y; "00" is the
        // placeholder user type and no captcha field is sent, so both errors come back together.
        Page answer = await login.Click("enter.x", new() { ["enter.y"] = "1", ["user_name"] = "admin", ["user_password"] = "admin123", ["user_type"] = "00" });
        Assert.Contains("请选择用户类型!!<br>请输入验证码!!<br>", answer.Html);
        Assert.DoesNotContain("index.aspx'", answer.Html);
    }

    [Fact]
    public async Task Login_refuses_a_wrong_captcha()
    {
        Site site = new Site();
        Page login = await site.Get("index_login.aspx");
        // The captcha handler is fetched in the same browser first, so the login is checked
        // against an issued code.
        await site.Get("ValidateCode.ashx");
        Page answer = await login.Click("enter.x", new() { ["enter.y"] = "1", ["user_name"] = "admin", ["user_password"] = "admin123", ["user_type"] = "1", ["TextBox1"] = "!!!!" });
        Assert.Contains("验证码错误，请输入正确的验证码!!<br>", answer.Html);
        // A refused login must not set UserId.
        Assert.Null(site.Cookies.GetCookies(new System.Uri(Site.Root))["UserId"]);
    }

    [Fact]
    public async Task A_page_opened_without_the_cookies_or_with_a_changed_user_id_sends_you_to_the_login()
    {
        Page page = await new Site().Get("index.aspx");
        Assert.EndsWith("/index_login.aspx", page.Location);

        Site changed = Site.As("2", "1");
        // Replaces UserId after As signed "2|1", so the cookies no longer match their signature.
        changed.Cookies.Add(new System.Uri(Site.Root), new System.Net.Cookie("UserId", "1"));
        Assert.EndsWith("/index_login.aspx", (await changed.Get("N25_Type.aspx")).Location);
        // The menu handler answers a bad signature with 403 instead of a redirect.
        Assert.Equal(System.Net.HttpStatusCode.Forbidden, (await changed.Get("menu.ashx?act=nav")).Response.StatusCode);
    }

    [Fact]
    public async Task The_seeded_account_sees_the_frames_and_the_menu_of_every_screen()
    {
        Site admin = Site.Admin();
        Page index = await admin.Get("index.aspx");
        Assert.Contains("leftframe.aspx", index.Html);
        Page nav = await admin.Get("menu.ashx?act=nav");
        Assert.Contains("list_sub_nav(id,'基础设置')", nav.Html);
        Page screens = await admin.Get("menu.ashx?act=qx");
        foreach (string page in new[] { "N25_Basicl_Year.aspx", "N25_Basic_Term.aspx", "N25_Basicl_Class.aspx", "N25_Type.aspx", "N25_HuoJiang.aspx", "admin/N25_quanxian.aspx" })
        {
            // Each screen's page name must appear quoted in the permissions answer.
            Assert.Contains("\"" + page + "\"", screens.Html);
        }
    }

    [Fact]
    public async Task Logout_expires_the_cookies()
    {
        Page page = await Site.Admin().Get("logout1.aspx");
        string[] cookies = page.Response.Headers.GetValues("Set-Cookie").ToArray();
        // Logout must send UserId back with an expiry.
        Assert.Contains(cookies, c => c.StartsWith("UserId=") && c.Contains("expires="));
        Assert.Contains("window.location.replace(\"index_login.aspx\")", page.Html);
    }
}
