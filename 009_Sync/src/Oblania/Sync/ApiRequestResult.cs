using Newtonsoft.Json;
using RestSharp;

namespace Oblania.Sync
{
    // represents a result from an api function.
    // generalized for use with a multitude of api functions, since they all return similar results
    public class ApiResponse<T>
    {
        /// <summary>
        /// Success, Error and Content map to the JSON body; Response is not a JSON property.
        /// </summary>
        private bool _success;
        private string _error;
        private T _content;
        private IRestResponse _response;

        // wheter the request succeeded or not
        [JsonProperty("success")]
        public bool Success
        {
            get { return _success; }
            set { _success = value; }
        }

        // what the error is, if any
        [JsonProperty("error")]
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        // json content result (any type)
        [JsonProperty("content")]
        public T Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Raw HTTP response, kept alongside the parsed fields for status codes and errors that do
        /// not fit the body.
        /// </summary>
        public IRestResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }
    }
    /// <summary>
    /// Same shape as ApiResponse for calls whose body has no content field.
    /// </summary>
    public class ApiResult
    {
        private bool _success;
        private string _error;
        private IRestResponse _response;

        // wheter the request succeeded or not
        [JsonProperty("success")]
        public bool Success
        {
            get { return _success; }
            set { _success = value; }
        }

        // what the error is, if any
        [JsonProperty("error")]
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public IRestResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }
    }
}
