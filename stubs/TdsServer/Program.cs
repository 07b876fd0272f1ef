// Stands in for SQL Server (a stand-in, not a defect): no SQL Server can be had here, so this small
// TDS 7.4 server takes the site's System.Data.SqlClient connections on 127.0.0.1 and runs each
// statement on PostgreSQL.
//   TdsServer --port <port> --pg "<Npgsql connection string>" --schema <db/schema.sql>
//   TdsServer --pg "<conn>" --schema <db/schema.sql> --load <file.sql> [--load <file2.sql> ...]
// With TDS_TRACE=1 in the environment every statement sent to PostgreSQL is printed on stderr.
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Npgsql;

namespace TdsServer;

static class Program
{
    public static string ConnString;
    public static bool Trace = Environment.GetEnvironmentVariable("TDS_TRACE") == "1";

    // What the site's SQL needs that PostgreSQL lacks, in schema dbo (first on the search path).
    const string Helpers = @"
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE OR REPLACE FUNCTION dbo.charindex(text, text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT strpos($2, $1)';
CREATE OR REPLACE FUNCTION dbo.getdate() RETURNS timestamp LANGUAGE sql VOLATILE AS 'SELECT localtimestamp(3)';
CREATE OR REPLACE FUNCTION dbo.newid() RETURNS uuid LANGUAGE sql VOLATILE AS 'SELECT gen_random_uuid()';
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_operator o JOIN pg_namespace s ON s.oid = o.oprnamespace
                 WHERE s.nspname = 'dbo' AND o.oprname = '+' AND o.oprleft = 'text'::regtype AND o.oprright = 'text'::regtype) THEN
    CREATE OPERATOR dbo.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
  END IF;
END $$;";

    static int Main(string[] args)
    {
        int port = 0;
        string pg = null, schema = null;
        var loads = new List<string>();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--pg": pg = args[i + 1]; break;
                case "--schema": schema = args[i + 1]; break;
                case "--load": loads.Add(args[i + 1]); break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        if (pg == null || (port == 0 && loads.Count == 0))
        {
            Console.Error.WriteLine("usage: TdsServer --port <port> --pg <conn> --schema <schema.sql> | --pg <conn> --schema <schema.sql> --load <file.sql>...");
            return 2;
        }
        var b = new NpgsqlConnectionStringBuilder(pg);
        if (string.IsNullOrEmpty(b.SearchPath)) b.SearchPath = "dbo,public";
        b.Options = ((b.Options ?? "") + " -c DateStyle=ISO,MDY").Trim();
        ConnString = b.ConnectionString;
        try
        {
            using (var c = Open()) Exec(c, Helpers);
            if (schema != null && File.Exists(schema)) TSql.LoadSchemaNames(schema);
        }
        catch (Exception e) { Console.Error.WriteLine("PostgreSQL: " + e.Message); return 1; }

        if (loads.Count > 0) return Load(loads);

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        while (true)
        {
            var sock = listener.AcceptSocket();
            new Thread(() => new Session(sock).Run()) { IsBackground = true }.Start();
        }
    }

    public static NpgsqlConnection Open()
    {
        var c = new NpgsqlConnection(ConnString);
        c.Open();
        return c;
    }

    static void Exec(NpgsqlConnection c, string sql)
    {
        using var cmd = new NpgsqlCommand(sql, c);
        cmd.ExecuteNonQuery();
    }

    /// <summary>Runs T-SQL files (batches split at GO lines) on PostgreSQL, each file in one transaction.</summary>
    static int Load(List<string> files)
    {
        foreach (var f in files)
        {
            string stmt = "";
            try
            {
                using var c = Open();
                using var tx = c.BeginTransaction();
                foreach (var batch in Regex.Split(File.ReadAllText(f), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    foreach (var s in TSql.Translate(batch))
                    {
                        stmt = s;
                        if (Trace) Console.Error.WriteLine("load: " + s);
                        Exec(c, s);
                    }
                tx.Commit();
                Console.WriteLine($"loaded {f}");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{f}: {e.Message}" + (stmt != "" ? $"\n  in: {stmt}" : ""));
                return 1;
            }
        }
        return 0;
    }
}
