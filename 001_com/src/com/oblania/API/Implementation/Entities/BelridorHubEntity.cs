/*
 * Connection record for a Belridor hub with address, port, user, password and integration number.
 * It is built only into a BelridorHomeworksQSProcessor and compared by base identity alone.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;
    using Newtonsoft.Json;


    [JsonObject]
    public class BelridorHubEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types 
        { 
            get { return new[] {typeof (BelridorHomeworksQSProcessor)}; }
        }

        public string IP { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public int IntegrationId { get; set; }
    }
}
