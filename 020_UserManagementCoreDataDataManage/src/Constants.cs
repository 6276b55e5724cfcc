namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// This class contains Constants relevant to this application.
  /// </summary>
  public static class Constants {
    /// <summary>
    /// The <see cref="Role.Name" /> of <see cref="Role"/>s that are
    /// evaluated when authorizing Forms-Only Authentication
    /// </summary>
    public const string FormOnlyAuthenticationRoleName = "FormOnlyAuthentication";

    /// <summary>
    /// The <see cref="Role.Name"/> of the <see cref="Role">Role</see> that is
    /// used for administration, e.g. creating and managing users, groups, rights etc
    /// </summary>
    public const string TorbetorAdministratorRoleName = "TORBETOR Administrator";
    
    /// <summary>
    /// The <see cref="User.Login"/> that denotes the Administrator
    /// </summary>
    public const string AdministratorLogin = "Administrator";

    /// <summary>
    /// The <see cref="User.Login"/> that denotes the user for emergency admin access
    /// </summary>
    public const string RecoveryUserLogin = "RecoveryUser";

    /// <summary>
    /// A fixed login name kept beside the administrator and recovery logins. Code that compares
    /// logins against these constants relies on the exact string, so changing the value here
    /// changes which stored account matches.
    /// </summary>
    public const string TorbetorInternalLogin = "evsinternal";
  }
}
