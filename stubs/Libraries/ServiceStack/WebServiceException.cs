// Stands in for ServiceStack 3 (not served): ServiceStack.ServiceClient.Web.WebServiceException.
using System;

namespace ServiceStack.ServiceClient.Web
{
    /// <summary>
    /// Thrown by a service client when the service answers with an error.
    /// </summary>
    public class WebServiceException : Exception
    {
        public WebServiceException(string message)
            : base(message)
        {
            ErrorMessage = message;
        }

        /// <summary>
        /// Gets or sets the error message the service sent.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
