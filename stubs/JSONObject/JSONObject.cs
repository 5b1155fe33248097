// Stand-in for the JSONObject parser plugin: a thin wrapper over Newtonsoft.Json's JToken.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    readonly JToken token;

    // Dates stay strings, so ToString gives back the text as sent.
    public JSONObject(string str) { token = JToken.ReadFrom(new JsonTextReader(new System.IO.StringReader(str)) { DateParseHandling = DateParseHandling.None }); }
    JSONObject(JToken t) { token = t; }

    // The named field of an object, or null when there is none.
    public JSONObject GetField(string name)
    {
        var v = (token as JObject)?[name];
        return v == null ? null : new JSONObject(v);
    }

    public override string ToString() => token.ToString(Formatting.None);
}
