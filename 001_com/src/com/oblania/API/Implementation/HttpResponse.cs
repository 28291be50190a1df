/*
 * Plain holder for an HTTP result: the status code, the body as a string, and an Exception slot
 * set by code elsewhere.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

using com.oblania.API.Implementation;

namespace com.oblania.API.Implementation
{
	internal class HttpResponse : IResponse {
		public HttpStatusCode Code { get; set; }

		public string Body { get; set; }

		public Exception Ex { get; set; }

		public HttpResponse ()
		{
		}
	}
}
