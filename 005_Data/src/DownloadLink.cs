/*
 * Holds one download URL, read and written as the JSON key url.
 */
using Newtonsoft.Json;

public class DownloadLink
{
    private string url;

    [JsonProperty("url")]
    public string Url
    {
        get { return url; }
        set { url = value; }
    }
}
