/*
 * Supplies TransferToAdobe as a string-only cluster kind with no matching ClusterType member.
 */
namespace Xsquare.Proxy.Model
{
    public static class ClusterTypeConstants
    {
		public const string TransferToAdobe = "TransferToAdobe";
    }
}
