// Stand-in for the NetServ.Net.Json library (not served by any registry): only the members the
// site calls (Cyvinia.N25_QuanXian.dtjson and its twin in SqlDBOperate), handing the work on to
// Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NetServ.Net.Json
{
    public class JsonObject
    {
        internal readonly JObject Value = new JObject();
        public void Add(string name, string value) { Value.Add(name, value); }
        public void Add(string name, JsonArray value) { Value.Add(name, value.Value); }
        public void Write(JsonWriter writer) { writer.Text = Value.ToString(writer.Formatting); }
    }

    public class JsonArray
    {
        internal readonly JArray Value = new JArray();
        public void Add(JsonObject value) { Value.Add(value.Value); }
    }

    public class JsonWriter
    {
        internal string Text = "";
        internal virtual Formatting Formatting { get { return Formatting.None; } }
        public override string ToString() { return Text; }
    }

    public class IndentedJsonWriter : JsonWriter
    {
        internal override Formatting Formatting { get { return Formatting.Indented; } }
    }
}
