/*
 * A disposable client that returns metadata as a string, in a typed form and an untyped form.
 */
using System;

namespace ReferencingAgent.Workflow
{
    /// <summary>
    /// T is contravariant, so a client for a base parameter type also serves a derived one.
    /// </summary>
    public interface IMetadataServiceClient<in T> : IMetadataServiceClient
    {
        string GetMetadata(T parameters);
    }

    public interface IMetadataServiceClient : IDisposable
    {
        string GetMetadata(object parameters);
    }
}
