/*
 * Holds the stored settings of one outgoing HTTP request action: whether it runs, a linked scene
 * Id, the request method, URL, body, content type, extra headers and optional basic-auth
 * credentials. Its single mapped type means ObjectFactory can only build a RESTAPIAction from it,
 * and equality comes unchanged from BaseEntity.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;
    using Oblania.Types;
    using Newtonsoft.Json;


    [JsonObject]
    public class APIActionEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get
            {
                return new[] {typeof (RESTAPIAction)};
            }
        }

        public bool Enabled { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid LinkedSceneId { get; set; }
        public oblania_api_httprequestmethodtype MethodType { get; set; }
        public string URL { get; set; }
        public string Body { get; set; }
        public string ContentType { get; set; }
        public string[] CustomHeaders { get; set; }
        public bool UseBasicAuth { get; set; }
        public string BasicAuthUserName { get; set; }
        public string BasicAuthPassword { get; set; }
    }
}
