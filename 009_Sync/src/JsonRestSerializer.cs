/*
 * Adapts Newtonsoft's JsonSerializer to RestSharp's ISerializer so that request bodies and
 * response bodies are written and read as JSON. RestApiClient.BuildRequest attaches Default to
 * each request it builds. Serialize and Deserialize both run the one wrapped serializer over an
 * in-memory string writer or reader.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers;

public class JsonRestSerializer : ISerializer
{
    private JsonSerializer serializer;
    private string dateFormat;
    private string xmlNamespace;
    private string rootElement;

    /// <summary>
    /// Returns a new instance on every read, configured to leave out null-valued properties when
    /// writing.
    /// </summary>
    public static JsonRestSerializer Default
    {
        get
        {
            var jsonSerializer = new JsonSerializer();
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
            return new JsonRestSerializer(jsonSerializer);
        }
    }

    /// <summary>
    /// Always reports the same looked-up content type; the setter discards any value RestSharp
    /// assigns.
    /// </summary>
    public string ContentType
    {
        get
        {
            return StringLookup.GetString(11701);
        }
        set
        {
        }
    }

    public string DateFormat
    {
        get
        {
            return this.dateFormat;
        }
        set
        {
            this.dateFormat = value;
        }
    }

    public string Namespace
    {
        get
        {
            return this.xmlNamespace;
        }
        set
        {
            this.xmlNamespace = value;
        }
    }

    public string RootElement
    {
        get
        {
            return this.rootElement;
        }
        set
        {
            this.rootElement = value;
        }
    }

    public JsonRestSerializer(JsonSerializer jsonSerializer)
    {
        this.serializer = jsonSerializer;
    }

    public string Serialize(object obj)
    {
        string result;
        using (var stringWriter = new System.IO.StringWriter())
        {
            using (var jsonTextWriter = new JsonTextWriter(stringWriter))
            {
                this.serializer.Serialize(jsonTextWriter, obj);
                // The text is read after Serialize has written the whole object and while both
                // writers are still open.
                result = stringWriter.ToString();
            }
        }
        return result;
    }

    public T Deserialize<T>(IRestResponse response)
    {
        // The whole response body is read as text; a null Content makes the StringReader
        // constructor throw ArgumentNullException.
        string content = response.Content;
        T result;
        using (var stringReader = new System.IO.StringReader(content))
        {
            using (var jsonTextReader = new JsonTextReader(stringReader))
            {
                result = this.serializer.Deserialize<T>(jsonTextReader);
            }
        }
        return result;
    }
}
