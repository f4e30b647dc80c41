/*
 * Serves a stored image by turning the request's id value into a Guid, loading that FileImage and
 * writing it to the response.
 */
using System;
using System.Web;
using Talteria.CRM.Core.Entities;

namespace Talteria.CRM.Core
{
	public class FileImageHandler : System.Web.IHttpHandler
	{
		public bool IsReusable
		{
			get { return false; }
		}

		public void ProcessRequest(HttpContext context)
		{
			// A missing or malformed id makes the Guid constructor throw before any lookup
			// happens.
			System.Guid Id =
				new Guid(context.Request["id"]);

			FileImage img =
				FileImage.GetById(Id);

			img.WriteToResponse();
		}
	}
}
