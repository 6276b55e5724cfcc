/*
 * WCF contract that answers HTTP GET at two fixed paths with cross-domain policy files, each
 * returned as a raw stream.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace Advise.Configuration.Common
{
    [ServiceContract(Namespace = "http://www.mediavendor.example/XMLSchema/Advise/Configuration/")]
    public interface IPolicyRetriever
    {
        /// <summary>
        /// A Stream result skips serialization, so the body is sent as it is.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/clientaccesspolicy.xml")]
        Stream GetSilverlightPolicy();

        [OperationContract]
        [WebGet(UriTemplate = "/crossdomain.xml")]
        Stream GetFlashPolicy();
    }
}
