// Stand-in for the JSON object type of the Unity socket.io client plug-in (global JSONObject): one JSON
// value (object, string, number, ...); ToString() gives compact JSON with strings quoted.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    private static readonly JsonSerializerOptions mWriteOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    private JsonNode mNode;

    public JSONObject()
    {
        mNode = new JsonObject();
    }

    public JSONObject(Dictionary<string, string> dic)
    {
        JsonObject tObj = new JsonObject();
        foreach (KeyValuePair<string, string> tPair in dic)
        {
            tObj[tPair.Key] = tPair.Value;
        }
        mNode = tObj;
    }

    internal JSONObject(JsonNode node)
    {
        mNode = node;
    }

    internal JsonNode Node
    {
        get { return mNode; }
    }

    public void AddField(string name, string val)
    {
        ((JsonObject)mNode)[name] = val;
    }

    /// <summary>
    /// Stores a deep copy and overwrites an existing key, unlike the plug-in's JSONObject, which
    /// keeps the given object itself and appends a duplicate key.
    /// </summary>
    public void AddField(string name, JSONObject obj)
    {
        ((JsonObject)mNode)[name] = obj == null || obj.mNode == null ? null : obj.mNode.DeepClone();
    }

    public JSONObject GetField(string name)
    {
        JsonObject tObj = mNode as JsonObject;
        JsonNode tField;
        if (tObj == null || !tObj.TryGetPropertyValue(name, out tField))
        {
            return null;
        }
        return new JSONObject(tField);
    }

    public override string ToString()
    {
        return mNode == null ? "null" : mNode.ToJsonString(mWriteOptions);
    }
}
