/*
 * A job receiver with no members of its own.
 */
using System.Runtime.Serialization;
using Advise.Core.EntityInterfaces;

namespace Advise.Configuration.Common
{
    [ DataContractAttribute (Namespace = ConfigurationFault.DefaultNamespace)]
    public class TargetDto:JobReceiverDto
    {
    }
}
