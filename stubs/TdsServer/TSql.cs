// Stands in for SQL Server (a stand-in, not a defect): rewrites the T-SQL the site sends into
// PostgreSQL, and only what PostgreSQL would reject: TOP n, statements run together without ';',
// CONVERT(char(n), date, 120), N'..' strings, and IDENTITY and the SQL Server type names of CREATE
// TABLE. string + string, charindex, getdate and newid are served by objects in schema dbo (see
// Program.Helpers), so the text keeps them as written.
using System.Text.RegularExpressions;

namespace TdsServer;

enum K { Ws, Word, Str, Num, Punct }

readonly record struct Tok(K Kind, string Text)
{
    public string Low => Text.ToLowerInvariant();
    public bool Is(string s) => (Kind == K.Word || Kind == K.Punct) && string.Equals(Text, s, StringComparison.OrdinalIgnoreCase);
}

static class TSql
{
    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            int st = i;
            if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; r.Add(new(K.Ws, s[st..i])); }
            else if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; r.Add(new(K.Ws, " ")); }
            else if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? n : e + 2; r.Add(new(K.Ws, " "));
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') { i++; st = i; }   // N'..' -> '..' (PostgreSQL would type N'..' as char(n))
                i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i += 2; else { i++; break; } } else i++; }
                r.Add(new(K.Str, s[st..i]));
            }
            else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                r.Add(new(K.Word, s[st..i]));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                r.Add(new(K.Num, s[st..i]));
            }
            else
            {
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two is "!=" or "<>" or "<=" or ">=" or "::" or "||") { i += 2; r.Add(new(K.Punct, two)); }
                else { i++; r.Add(new(K.Punct, c.ToString())); }
            }
        }
        return r;
    }

    static string Text(IEnumerable<Tok> t) => string.Concat(t.Select(x => x.Text));

    /// <summary>T-SQL batch -> PostgreSQL statements, one per T-SQL statement.</summary>
    public static List<string> Translate(string tsql)
    {
        var res = new List<string>();
        foreach (var st in Split(Lex(tsql)))
        {
            bool ddl = st.First(t => t.Kind != K.Ws).Low == "create";
            res.Add(Text(Top(Funcs(st, ddl))).Trim());
        }
        return res;
    }

    static readonly HashSet<string> Starts = new() { "select", "insert", "update", "delete" };

    /// <summary>Splits at ';' and where a new statement starts without one ("update .. update ..",
    /// "insert .. values (..) insert .."); the SELECT of an INSERT .. SELECT stays with it.</summary>
    public static List<List<Tok>> Split(List<Tok> toks)
    {
        var res = new List<List<Tok>>();
        var cur = new List<Tok>();
        int depth = 0;
        string first = null;
        bool sawValues = false;
        void Flush()
        {
            if (cur.Any(t => t.Kind != K.Ws)) res.Add(cur);
            cur = new List<Tok>(); first = null; sawValues = false;
        }
        foreach (var t in toks)
        {
            if (t.Kind == K.Punct && t.Text == "(") depth++;
            if (t.Kind == K.Punct && t.Text == ")") depth--;
            if (t.Kind == K.Punct && t.Text == ";" && depth <= 0) { Flush(); continue; }
            if (t.Kind == K.Word && depth == 0 && first != null && Starts.Contains(t.Low) && !(t.Low == "select" && first == "insert" && !sawValues))
                Flush();
            cur.Add(t);
            if (t.Kind == K.Ws) continue;
            if (first == null) first = t.Low;
            if (t.Kind == K.Word && depth == 0 && t.Low == "values") sawValues = true;
        }
        Flush();
        return res;
    }

    static int NextSig(List<Tok> t, int i) { while (i < t.Count && t[i].Kind == K.Ws) i++; return i; }

    static int Close(List<Tok> t, int open)
    {
        int d = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].Is("(")) d++;
            else if (t[i].Is(")") && --d == 0) return i;
        }
        return t.Count - 1;
    }

    static List<List<Tok>> Args(List<Tok> t, int open, int close)
    {
        var res = new List<List<Tok>> { new() };
        int d = 0;
        for (int i = open + 1; i < close; i++)
        {
            if (t[i].Is("(")) d++;
            if (t[i].Is(")")) d--;
            if (d == 0 && t[i].Is(",")) { res.Add(new()); continue; }
            res[^1].Add(t[i]);
        }
        return res;
    }

    /// <summary>SQL Server type names of the schema in PostgreSQL's words; a length "(50)" follows unchanged.</summary>
    static readonly Dictionary<string, string> TsqlTypes = new() { ["nvarchar"] = "varchar", ["datetime"] = "timestamp" };

    /// <summary>CONVERT(char(n), date, 120) -> the date as text, and in CREATE the SQL Server type names and IDENTITY.</summary>
    static List<Tok> Funcs(List<Tok> t, bool ddl)
    {
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Kind != K.Word) { o.Add(x); continue; }
            string w = x.Low;
            int j = NextSig(t, i + 1);
            bool call = j < t.Count && t[j].Is("(");
            if (w == "convert" && call)
            {
                int k = Close(t, j);
                var a = Args(t, j, k);
                if (a.Count == 3 && Text(a[2]).Trim() == "120")
                {
                    var len = Regex.Match(Text(a[0]), @"\(\s*(\d+)\s*\)");
                    string text = $"to_char({Text(a[1])}, 'YYYY-MM-DD HH24:MI:SS')";
                    o.AddRange(Lex(len.Success ? $"left({text}, {len.Groups[1].Value})" : text));
                    i = k;
                    continue;
                }
            }
            if (ddl)
            {
                if (w == "identity")
                {
                    string id = "generated by default as identity";
                    if (call)
                    {
                        int k = Close(t, j);
                        var a = Args(t, j, k);
                        if (a.Count == 2) id += $" (start with {Text(a[0]).Trim()} increment by {Text(a[1]).Trim()})";
                        i = k;
                    }
                    o.Add(new(K.Word, id));
                    continue;
                }
                if (TsqlTypes.TryGetValue(w, out var type))
                {
                    int k = call ? Close(t, j) : i;
                    bool max = call && Text(t.GetRange(j + 1, k - j - 1)).Trim().Equals("max", StringComparison.OrdinalIgnoreCase);
                    o.Add(new(K.Word, max ? "text" : type));   // nvarchar(max) is text
                    if (max) i = k;
                    continue;
                }
            }
            o.Add(x);
        }
        return o;
    }

    /// <summary>SELECT [DISTINCT] TOP n / TOP (n) -> LIMIT n at the end of that SELECT (its closing parenthesis or the end).</summary>
    static List<Tok> Top(List<Tok> t)
    {
        var o = new List<Tok>();
        var frames = new List<(int depth, string limit)>();
        int depth = 0;
        void CloseFrames()
        {
            for (int f = frames.Count - 1; f >= 0 && frames[f].depth == depth; f--)
            {
                if (frames[f].limit != null) o.Add(new(K.Word, " LIMIT " + frames[f].limit + " "));
                frames.RemoveAt(f);
            }
        }
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Is("(")) { depth++; o.Add(x); continue; }
            if (x.Is(")")) { CloseFrames(); depth--; o.Add(x); continue; }
            if (x.Kind != K.Word || x.Low != "select") { o.Add(x); continue; }
            o.Add(x);
            string limit = null;
            int j = NextSig(t, i + 1);
            if (j < t.Count && (t[j].Is("distinct") || t[j].Is("all")))
            {
                o.AddRange(t.GetRange(i + 1, j - i));
                i = j;
                j = NextSig(t, i + 1);
            }
            if (j < t.Count && t[j].Is("top"))
            {
                int k = NextSig(t, j + 1);
                if (k < t.Count && t[k].Is("(")) { int c = Close(t, k); limit = Text(t.GetRange(k, c - k + 1)); k = c; }
                else if (k < t.Count) limit = t[k].Text;
                o.Add(new(K.Ws, " "));
                i = k;
            }
            frames.Add((depth, limit));
        }
        while (depth > 0) { CloseFrames(); depth--; }
        CloseFrames();
        return o;
    }

    // ---- column names as SQL Server spells them ----

    /// <summary>Lower-case name -> spelling, from the schema file given by --schema.</summary>
    public static Dictionary<string, string> SchemaNames = new();

    public static void LoadSchemaNames(string path)
    {
        foreach (var x in Lex(File.ReadAllText(path)))
            if (x.Kind == K.Word) SchemaNames.TryAdd(x.Low, x.Text);
    }

    /// <summary>Spellings in one query: names and aliases, and the names used as functions.</summary>
    public sealed class Names
    {
        readonly Dictionary<string, string> words = new();
        readonly HashSet<string> funcs = new() { "left", "to_char", "case" };
        public Names(string tsql)
        {
            var t = Lex(tsql);
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind != K.Word || t[i].Text.StartsWith('@')) continue;
                int j = NextSig(t, i + 1);
                if (j < t.Count && t[j].Is("(")) funcs.Add(t[i].Low);
                else words.TryAdd(t[i].Low, t[i].Text);
            }
        }
        /// <summary>The name a result column would have had from SQL Server.</summary>
        public string Column(string pg)
        {
            string low = pg.ToLowerInvariant();
            if (words.TryGetValue(low, out var s)) return s;
            if (SchemaNames.TryGetValue(low, out s)) return s;
            if (pg == "?column?" || funcs.Contains(low)) return "";   // SQL Server leaves unnamed expressions unnamed
            return pg;
        }
    }
}
