// Stand-in for the JSONObject library, on System.Text.Json: a text parses into an object whose
// fields and string values can be read.
using System.Text.Json;

public class JSONObject
{
    private readonly JsonElement element;

    public JSONObject(string text)
    {
        try
        {
            element = JsonDocument.Parse(text).RootElement;
        }
        catch (JsonException)
        {
        }
    }

    private JSONObject(JsonElement element)
    {
        this.element = element;
    }

    public string str
    {
        get { return element.ValueKind == JsonValueKind.String ? element.GetString() : null; }
    }

    public JSONObject GetField(string name)
    {
        JsonElement field;
        if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out field))
        {
            return new JSONObject(field);
        }
        return null;
    }

    /// <summary>
    /// True when the text parsed as a JSON object.
    /// </summary>
    public static implicit operator bool(JSONObject json)
    {
        return json != null && json.element.ValueKind == JsonValueKind.Object;
    }
}
