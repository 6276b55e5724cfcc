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
  }
}
