/*
 * Turns an exception into a short message and an HTTP status for JSON error responses. The
 * Exception constructor chooses a Generate overload by the exception's exact runtime type from a
 * dictionary. Any type not listed falls back to the general overload. Result writes the stored
 * status to the response and returns the message wrapped in a new JsonResult. The static JSON_401
 * and JSON_403 results carry fixed texts for sign-in and permission failures.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace PelriDor.Extensions
{
    public class ToasterMessage
    {
        public const string STRING_401 = "Login expired. Reload the page and sign in.";
        public const string STRING_403 = "You do not have sufficient rights to perform the action.";
        public const string STRING_403_IP = "Access to this action is limited.";

        /// <summary>
        /// These instances are shared across requests. They set no JsonRequestBehavior, so MVC
        /// refuses to serialize them in answer to GET requests.
        /// </summary>
        public static readonly JsonResult JSON_401 = new JsonResult { Data = STRING_401 };
        public static readonly JsonResult JSON_403 = new JsonResult { Data = STRING_403 };
        public static readonly JsonResult JSON_403_IP = new JsonResult { Data = STRING_403_IP };

        private string _message;



        public HttpStatusCode StatusCode { get; private set; }

        private JsonResult message
        {
            get
            {
                return new JsonResult { Data = _message };
            }
        }

        public string messageString
        {
            get
            {
                return _message;
            }
        }

        /// <summary>
        /// Leaves the message null and StatusCode at its default value of zero.
        /// </summary>
        public ToasterMessage()
        {
        }



        public ToasterMessage(Exception e)
        {
            // Each lambda casts e to its key type. The cast succeeds because the lookup matched
            // that exact type.
            Dictionary<Type, Action> exceptionGenerator = new Dictionary<Type, Action> { { typeof(System.ArgumentException), () => Generate(e as ArgumentException) },
                                                                                         { typeof(System.ArgumentNullException), () => Generate(e as ArgumentNullException)},
                                                                                         { typeof(KeyNotFoundException), () => Generate(e as KeyNotFoundException)},
                                                                                         { typeof(System.Net.WebException), () => Generate(e as WebException) },
                                                                                         { typeof(HttpException),  () => Generate(e as HttpException)},
                                                                                         { typeof(SqlException), () => Generate(e as SqlException) },
                                                                                         { typeof(System.Exception), () => Generate(e) } };
            Action generator;
            // The lookup uses the exact type. A subclass such as ArgumentOutOfRangeException is
            // not in the table, so it gets the "Internal error - " text instead of the argument
            // text.
            if (!exceptionGenerator.TryGetValue(e.GetType(), out generator))
                generator = () => Generate(e);
            generator();
        }

        /// <summary>
        /// The status code is written to the response as a side effect before the JSON body is
        /// returned. This means the response headers must not have been sent yet.
        /// </summary>
        public ActionResult Result(HttpResponseBase response)
        {
            response.StatusCode = (int)StatusCode;
            return message;
        }

        public void Generate(ArgumentException e)
        {
            this._message = "Invalid parameter " + e.ParamName + ". " + e.Message;
            this.StatusCode = HttpStatusCode.InternalServerError;
        }
        public void Generate(SqlException e)
        {
            this._message = $"SQL error {e.Number}. {e.Message}";
            this.StatusCode = HttpStatusCode.InternalServerError;
        }
        public void Generate(ArgumentNullException e)
        {
            this._message = "Parameter " + e.ParamName + " is NULL. " + e.Message;
            this.StatusCode = HttpStatusCode.InternalServerError;
        }
        public void Generate(KeyNotFoundException e)
        {
            this._message = e.Message + " not found. " + e.Message;
            this.StatusCode = HttpStatusCode.BadRequest;
        }
        public void Generate(WebException e)
        {
            // Uses the HTTP status description when the WebException carries an HTTP response,
            // otherwise the exception message.
            HttpWebResponse httpResponse = e.Response as HttpWebResponse;
            this._message = "Service error - " + (httpResponse != null ? httpResponse.StatusDescription : e.Message);
            this.StatusCode = HttpStatusCode.InternalServerError;
        }

        public void Generate(Exception e)
        {
            this._message = "Internal error - " + e.Message;
            this.StatusCode = HttpStatusCode.InternalServerError;
        }

        public void Generate(HttpException e)
        {
            this._message = e.Message;
            try
            {
                // GetHttpCode gives the status the HttpException carries. For example, the 403
                // thrown by CsAuthorizeAttribute becomes HttpStatusCode.Forbidden. The catch falls
                // back to 500 if reading the code throws.
                this.StatusCode = (HttpStatusCode)e.GetHttpCode();
            }
            catch
            {
                this.StatusCode = HttpStatusCode.InternalServerError;
            }
        }
    }
}
