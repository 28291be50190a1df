using System;
using Newtonsoft.Json;

namespace Oblania.Data.Services
{
    /// <summary>
    /// An exception raised while commissioning devices, recorded as an Exception event with its
    /// details as JSON.
    /// </summary>
    [Serializable]
    public class KPLException : Exception
    {
        public KPLException(string message)
            : base(message)
        {
        }

        public KPLException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public string ToJsonPrettyString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
