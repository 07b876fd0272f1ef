using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

// A browser of the running site: keeps cookies, reads a page's form fields and posts it back as
// a full postback, the way a Web Forms page posts itself.
public class Site
{
    public static readonly string Root = (Environment.GetEnvironmentVariable("N25_URL") ?? "http://127.0.0.1:8080").TrimEnd('/') + "/";
    public readonly CookieContainer Cookies = new CookieContainer();
    private readonly HttpClient client;

    public Site()
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Root) };
    }

    // Signed in as the user the cookies UserId and Usertype name, as index_login sets them, with
    // their signature UserSign under the start's key (test.sh hands it on).
    public static Site As(string userId, string userType)
    {
        Site site = new Site();
        site.Cookies.Add(new Uri(Root), new Cookie("UserId", userId));
        site.Cookies.Add(new Uri(Root), new Cookie("Usertype", userType));
        using HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Environment.GetEnvironmentVariable("N25_COOKIE_KEY") ?? ""));
        site.Cookies.Add(new Uri(Root), new Cookie("UserSign", Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(userId + "|" + userType)))));
        return site;
    }

    public static Site Admin() { return As("1", "1"); }

    // A name no other test uses: the database is shared and the tests run in parallel.
    public static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

    public async Task<Page> Get(string path)
    {
        HttpResponseMessage response = await client.GetAsync(path);
        return new Page(this, path, response, await response.Content.ReadAsStringAsync());
    }

    public async Task<Page> Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
    {
        HttpResponseMessage response = await client.PostAsync(path, new FormUrlEncodedContent(fields));
        return new Page(this, path, response, await response.Content.ReadAsStringAsync());
    }
}

public class Page
{
    public readonly Site Site;
    public readonly string Path;
    public readonly HttpResponseMessage Response;
    public readonly string Html;

    public Page(Site site, string path, HttpResponseMessage response, string html)
    {
        Site = site;
        Path = path;
        Response = response;
        Html = html;
    }

    public string Location { get { return Response.Headers.Location?.ToString(); } }

    // The form's fields as the browser would post them: inputs (checkboxes only when checked),
    // the selected option of each select, and text areas.
    public Dictionary<string, string> Fields()
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
        {
            string name = Attr(m.Value, "name");
            string type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
            if (name == null || type == "submit" || type == "image" || type == "button") continue;
            if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, @"\bchecked\b", RegexOptions.IgnoreCase)) continue;
            fields[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(Html, @"<select\b[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            string name = Attr(m.Value.Substring(0, m.Value.IndexOf('>') + 1), "name");
            MatchCollection options = Regex.Matches(m.Groups[1].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
            Match chosen = options.Cast<Match>().FirstOrDefault(o => Regex.IsMatch(o.Value, @"\bselected\b", RegexOptions.IgnoreCase)) ?? options.Cast<Match>().FirstOrDefault();
            if (name != null && chosen != null) fields[name] = WebUtility.HtmlDecode(Attr(chosen.Value, "value"));
        }
        foreach (Match m in Regex.Matches(Html, @"<textarea\b[^>]*>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            string name = Attr(m.Value, "name");
            if (name != null) fields[name] = WebUtility.HtmlDecode(m.Groups[1].Value);
        }
        return fields;
    }

    // Posts the page back: the button's name (or the __EVENTTARGET of a link), with the changes
    // given as name/value pairs; a null value unticks a box.
    public Task<Page> Submit(string control, Dictionary<string, string> changes = null, bool isButton = true, string argument = "")
    {
        Dictionary<string, string> fields = Fields();
        if (changes != null)
        {
            foreach (KeyValuePair<string, string> change in changes)
            {
                if (change.Value == null) fields.Remove(change.Key); else fields[change.Key] = change.Value;
            }
        }
        if (isButton)
        {
            fields[control] = "1";
        }
        else
        {
            fields["__EVENTTARGET"] = control;
            fields["__EVENTARGUMENT"] = argument;
        }
        return Site.Post(Path, fields);
    }

    public Task<Page> Click(string button, Dictionary<string, string> changes = null) { return Submit(button, changes); }

    public Task<Page> PostBack(string target, string argument = "", Dictionary<string, string> changes = null) { return Submit(target, changes, false, argument); }

    // The name attribute of the input whose id is given (ids and names differ inside grids).
    public string NameOf(string id)
    {
        Match m = Regex.Match(Html, "<(input|select|textarea)\\b[^>]*\\bid=\"" + Regex.Escape(id) + "\"[^>]*>", RegexOptions.IgnoreCase);
        return m.Success ? Attr(m.Value, "name") : null;
    }

    // The value of the option showing the text, in the select whose name ends with the given one.
    public string Option(string select, string text)
    {
        Match list = Regex.Match(Html, "<select\\b[^>]*name=\"[^\"]*" + Regex.Escape(select) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
        Match option = Regex.Match(list.Groups[1].Value, "<option\\b[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>");
        Assert.True(option.Success, select + " offers no " + text);
        return option.Groups[1].Value;
    }

    // The <tr> elements of the grid.
    private IEnumerable<Match> TableRows(string gridId)
    {
        Match table = Regex.Match(Html, "<table\\b[^>]*id=\"" + gridId + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline);
        return Regex.Matches(table.Groups[1].Value, @"<tr\b[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>();
    }

    // The grid's data rows, each as the text of its cells.
    public List<string[]> Rows(string gridId = "GridView1")
    {
        List<string[]> rows = new List<string[]>();
        foreach (Match tr in TableRows(gridId))
        {
            if (tr.Value.Contains("<th")) continue;
            rows.Add(Regex.Matches(tr.Groups[1].Value, @"<td\b[^>]*>(.*?)</td>", RegexOptions.Singleline)
                .Select(td => WebUtility.HtmlDecode(Regex.Replace(td.Groups[1].Value, "<[^>]*>", "")).Trim()).ToArray());
        }
        return rows;
    }

    public string RowHtml(string text, string gridId = "GridView1")
    {
        return TableRows(gridId).Select(m => m.Value).FirstOrDefault(r => WebUtility.HtmlDecode(r).Contains(text));
    }

    // The name of the row's check box checkbox1, found by a text in that row.
    public string CheckBoxOf(string text, string gridId = "GridView1")
    {
        string row = RowHtml(text, gridId);
        Assert.True(row != null, "no row shows " + text);
        return Regex.Match(row, "name=\"([^\"]*\\$checkbox1)\"").Groups[1].Value;
    }

    public static string Attr(string tag, string name)
    {
        Match m = Regex.Match(tag, "\\b" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
        return m.Success ? (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
    }
}
