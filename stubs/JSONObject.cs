// Replacement for the JSONObject asset: the calls the game makes, handed on to System.Text.Json.
using System.Text.Json;

public class JSONObject
{
    private readonly JsonElement element;

    public JSONObject(string json)
    {
        element = JsonDocument.Parse(json).RootElement.Clone();
    }

    private JSONObject(JsonElement element)
    {
        this.element = element;
    }

    public bool IsArray { get { return element.ValueKind == JsonValueKind.Array; } }

    public int Count { get { return IsArray ? element.GetArrayLength() : 0; } }

    public bool HasField(string name)
    {
        JsonElement field;
        return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out field);
    }

    public JSONObject GetField(string name)
    {
        return HasField(name) ? new JSONObject(element.GetProperty(name)) : null;
    }
}
