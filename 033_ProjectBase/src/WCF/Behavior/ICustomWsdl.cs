using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// The metadata endpoint added by <see cref="MetadataServiceHelper"/>: GET
    /// "GetMetadata?name=X&amp;extension=Y" returns the file X.Y of the metadata folder.
    /// </summary>
    [ServiceContract]
    public interface ICustomWsdl
    {
        [OperationContract]
        [WebGet(UriTemplate = "GetMetadata?name={name}&extension={extension}")]
        Stream GetMetadata(string name, string extension);
    }
}
