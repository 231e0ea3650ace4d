// Stand-in for the JSONObject plug-in: a JSON tree parsed with System.Text.Json, with the members
// the scripts read (indexers, GetField, str, n, Count).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public float n;
    public bool b;

    JSONObject() { }

    public JSONObject(string json) : this(json, -1, false, false) { }

    /// <summary>Parses the text; text that is not JSON gives a NULL object.</summary>
    public JSONObject(string json, int maxDepth, bool storeExcessLevels, bool strict)
    {
        try
        {
            using JsonDocument doc = JsonDocument.Parse(json ?? string.Empty);
            Fill(this, doc.RootElement);
        }
        catch (JsonException) { type = Type.NULL; }
    }

    static void Fill(JSONObject o, JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                o.type = Type.OBJECT;
                foreach (JsonProperty p in e.EnumerateObject()) { o.keys.Add(p.Name); o.list.Add(From(p.Value)); }
                break;
            case JsonValueKind.Array:
                o.type = Type.ARRAY;
                foreach (JsonElement item in e.EnumerateArray()) o.list.Add(From(item));
                break;
            case JsonValueKind.String: o.type = Type.STRING; o.str = e.GetString(); break;
            case JsonValueKind.Number: o.type = Type.NUMBER; o.n = (float)e.GetDouble(); break;
            case JsonValueKind.True: o.type = Type.BOOL; o.b = true; break;
            case JsonValueKind.False: o.type = Type.BOOL; o.b = false; break;
            default: o.type = Type.NULL; break;
        }
    }

    static JSONObject From(JsonElement e)
    {
        JSONObject o = new JSONObject();
        Fill(o, e);
        return o;
    }

    public int Count { get { return list.Count; } }

    public JSONObject this[int index] { get { return list[index]; } }

    public JSONObject this[string key] { get { return GetField(key); } }

    public JSONObject GetField(string key)
    {
        int i = keys.IndexOf(key);
        return type == Type.OBJECT && i >= 0 ? list[i] : null;
    }

    public override string ToString()
    {
        switch (type)
        {
            case Type.OBJECT: return "{" + string.Join(",", keys.Select((k, i) => JsonSerializer.Serialize(k) + ":" + list[i])) + "}";
            case Type.ARRAY: return "[" + string.Join(",", list) + "]";
            case Type.STRING: return JsonSerializer.Serialize(str);
            case Type.NUMBER: return n.ToString(CultureInfo.InvariantCulture);
            case Type.BOOL: return b ? "true" : "false";
            default: return "null";
        }
    }
}
