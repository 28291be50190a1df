/*
 * A HubUser that also carries an Href and a Name, which Json.NET serializes as a JSON object.
 */
namespace com.oblania.API.Implementation
{
    using Newtonsoft.Json;

    [JsonObject]
    public class LinkedHubUser : HubUser
    {
		private string _href;
		private string _name;

		public string Href { get { return _href; } set { _href = value; } }

		public string Name { get { return _name; } set { _name = value; } }
	}
}
