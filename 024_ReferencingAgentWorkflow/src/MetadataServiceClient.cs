/*
 * Fetches metadata over HTTP with a single HttpClient and blocks until the response text is read.
 * A non-success status raises an exception that includes the status code. Dispose releases the
 * HttpClient, so each instance serves one caller until it is disposed.
 */
using System;
using System.Net.Http;

namespace ReferencingAgent.Workflow
{
    public class MetadataServiceClient : IMetadataServiceClient<Uri>
    {
        private readonly HttpClient _client;

        public MetadataServiceClient()
        {
            _client = new HttpClient();
        }

        public string GetMetadata(Uri uri)
        {
            try
            {
                // Reading .Result blocks the calling thread until the request completes.
                var responseMessage = _client.GetAsync(uri).Result;

                if(responseMessage.IsSuccessStatusCode)
                {
                    return responseMessage.Content.ReadAsStringAsync().Result;
                }

                throw new Exception(string.Format("Error while retrieving metadata : {0}", responseMessage.StatusCode));
            }                        
            catch (AggregateException ex)
            {
                // Rethrows the inner exception, so callers see the network or HTTP error instead
                // of the AggregateException wrapper.
                throw ex.InnerException;
            }
        }

        public void Dispose()
        {
            if(_client != null)
            {
                _client.Dispose();
            }
        }

        #region IMetadataServiceClient explicit implementation

        string IMetadataServiceClient.GetMetadata(object parameters)
        {
            // The cast throws InvalidCastException when the argument is not a Uri.
            return GetMetadata((Uri) parameters);
        }

        #endregion       

    }
}
