/*
 * Lists three values, Authenticate, CheckSession and Reconnect, numbered 0 to 2.
 */
namespace Xsquare.UI.ViewModels.Silverlight
{
    public enum GetUserReason
    {
        Authenticate,
        CheckSession,
        Reconnect,
    }
}
