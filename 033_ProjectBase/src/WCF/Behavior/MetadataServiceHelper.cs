/*
 * Adds a REST endpoint for the ICustomWsdl contract to a ServiceHost at "<first base
 * address>/metadata". It attaches a MetadataBehavior, given that address and the file folder, to
 * the contract's first operation. If the host has a ServiceMetadataBehavior with an
 * ExternalMetadataLocation, a relative location is made absolute under the metadata address. The
 * method edits host.Description, which WCF reads when the host opens.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace ProjectBase.WCF.Behavior
{
    /// <summary>
    /// MetadataServiceHelper
    /// </summary>
    public class MetadataServiceHelper
    {
        public static void AddMetadaEndpoint(ServiceHost host, string path)
        {
            // Only the first base address is used, and at least one has to be present.
            string hostAddress = host.BaseAddresses[0].AbsoluteUri;
            if (!hostAddress.EndsWith("/"))
            {
                hostAddress = hostAddress + '/';
            }

            Uri metadataBaseUri = new Uri(hostAddress + "metadata");

            ContractDescription contractDescription = ContractDescription.GetContract(typeof(ICustomWsdl));
            ServiceEndpoint metadataEndpoint = new ServiceEndpoint(contractDescription, new WebHttpBinding(), new EndpointAddress(metadataBaseUri));

            metadataEndpoint.Behaviors.Add(new WebHttpBehavior());
            contractDescription.Operations[0].Behaviors.Add(new MetadataBehavior(metadataBaseUri.ToString(), path));

            host.Description.Endpoints.Add(metadataEndpoint);

            ServiceMetadataBehavior metadataBehavior = host.Description.Behaviors.Find<ServiceMetadataBehavior>();

            if (metadataBehavior != null)
            {
                if (metadataBehavior.ExternalMetadataLocation != null)
                {
                    UriBuilder uriBuilder;
                    if (metadataBehavior.ExternalMetadataLocation.IsAbsoluteUri)
                    {
                        // An absolute location is kept as it is.
                        uriBuilder = new UriBuilder(metadataBehavior.ExternalMetadataLocation);
                    }
                    else
                    {
                        uriBuilder = new UriBuilder(metadataBaseUri + "/" + metadataBehavior.ExternalMetadataLocation.OriginalString);
                    }

                    metadataBehavior.ExternalMetadataLocation = uriBuilder.Uri;
                }
            }
        }
    }
}
