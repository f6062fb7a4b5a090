/*
 * Attribute pairing an HTTP status code, required by the constructor, with an optional
 * Description.
 */
using System;
using System.Net;

namespace Proxy.Api.Common
{
	public class ErrorSummary : Attribute
	{
		public ErrorSummary(HttpStatusCode httpStatusCode)
		{
			HttpStatusCode = httpStatusCode;
		}

		public string Description { set; get; }

		public HttpStatusCode HttpStatusCode { set; get; }
	}
}
