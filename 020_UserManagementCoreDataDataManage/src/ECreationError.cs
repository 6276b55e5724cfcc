namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// Denotes the kind of error that occurred during a create operation.
  /// </summary>
  public enum ECreationError {
    /// <summary>
    /// The cause of the error is not known.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// The entity to create already exists.
    /// </summary>
    AlreadyExists = 1,

    /// <summary>
    /// A user with the same name already exists.
    /// </summary>
    DuplicateUserName = 2,

    /// <summary>
    /// The membership provider refused to create the user (e.g. an invalid password).
    /// </summary>
    MembershipCreateUserError = 3,
  }
}
