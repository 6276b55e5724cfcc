namespace Advise.Core.Logic.Services
{
    /// <summary>
    /// The Xsquare roles under their former names (the enum member names), renamed at start-up to
    /// "Xsquare Monitoring", "Xsquare Configuration", ... by Advise.User.Common.UserManagementClient.
    /// </summary>
    public enum ERole
    {
        XsquareMonitoring,
        XsquareConfiguration,
        XsquareInternal,
        XsquareThirdParty
    }
}
