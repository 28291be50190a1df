/*
 * Holds the parts of one outgoing HTTP call: method, a type label, the URI, and an ordered list of
 * name/value parameters, each tagged with a RequestParameterType.
 */
using System.Net.Http;
using System.Collections.Generic;
using com.oblania.IoC;

namespace com.oblania.API.Implementation
{
	internal class HttpRequest : IRequest
	{
		public HttpMethod Method { get; set; }

		public string RequestType { get; set; }

		public string RequestUri { get; set; }

		public List<System.Tuple<string, string, RequestParameterType>> Parameters { get; set; }

		public void AddParameter(string p, string v, RequestParameterType type)
		{
			this.Parameters.Add(new System.Tuple<string, string, RequestParameterType>(p, v, type));
		}

		/// <summary>
		/// The list is created here so AddParameter can append at once; setting Parameters to null
		/// afterwards makes AddParameter throw NullReferenceException.
		/// </summary>
		public HttpRequest() 
		{
			this.Parameters = new List<System.Tuple<string, string, RequestParameterType>>();
		}
	}
}
