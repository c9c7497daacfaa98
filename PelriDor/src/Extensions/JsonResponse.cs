using System.Net;
using System.Web.Mvc;

namespace PelriDor.Extensions
{
    /// <summary>
    /// JSON answers for the site script: a value with a status code, or a plain string with 200.
    /// </summary>
    public static class JsonResponse
    {
        public static ActionResult Response(object data, HttpStatusCode statusCode)
        {
            return new JsonStatusResult { Data = data, StatusCode = statusCode, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public static ActionResult StringResponse(string text)
        {
            return Response(text, HttpStatusCode.OK);
        }

        private class JsonStatusResult : JsonResult
        {
            public HttpStatusCode StatusCode { get; set; }

            public override void ExecuteResult(ControllerContext context)
            {
                context.HttpContext.Response.StatusCode = (int)StatusCode;
                // Keeps IIS/ASP.NET from replacing the JSON body of an error status with its own page.
                context.HttpContext.Response.TrySkipIisCustomErrors = true;
                base.ExecuteResult(context);
            }
        }
    }
}
