using System;

namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// This is thrown when any deletion attempt fails. This exception
  /// can only carry an error message and inner exception.
  /// It is used by both IUserDataManager and IRoleDataManager.
  /// There is no need for a more specific cause, since the second essential
  /// cause as to why a deletion can fail, namely the existance of users for
  /// a role or roles for a user, can be checked in the application.
  /// </summary>
  public class DeleteException: Exception {
    /// <summary>
    /// Creates a new instance of this Exception with the specified error message
    /// and inner exception.
    /// </summary>
    /// <param name="message">The error message for this exception.</param>
    /// <param name="inner">The inner exception for this exception.</param>
    public DeleteException(string message, Exception inner): base(message, inner) { }

    /// <summary>
    /// Creates a new instance of this Exception with the specified error message.
    /// </summary>
    /// <param name="message">The error message for this exception.</param>
    public DeleteException(string message): base(message) { }
  }

  /// <summary>
  /// This is thrown when any create operation fails.
  /// </summary>
  public class CreateException: Exception {
    /// <summary>
    /// Gets the <see cref="ECreationError"/> enumeration value that
    /// denotes the kind of error that occurred.
    /// This value should be used to react to specific classes of errors
    /// (i.e. user or role already exists).
    /// </summary>
    public ECreationError Error { get; private set; }
		
    /// <summary>
    /// Creates a new instance of this Exception with the specified error message,
    /// inner exception and error type.
    /// </summary>
    /// <param name="message">The error message for this exception.</param>
    /// <param name="inner">The inner exception for this exception.</param>
    /// <param name="error">
    /// The <see cref="ECreationError"/> value denoting the type of error that occurred.
    /// </param>
	  public CreateException(string message,	Exception inner, ECreationError error = ECreationError.Unknown)
			: base(message, inner) {
		  // Error defaults to ECreationError.Unknown when no kind is given, so callers cannot tell
		  // an existing entity from any other failure unless the thrower passes AlreadyExists
		  // explicitly. The setter is private, so the value fixed here cannot change after
		  // construction; branch on Error rather than parsing the message text.
		  Error = error;
	  }

    /// <summary>
    /// Creates a new instance of this Exception with the specified error message;
    /// <see cref="Error"/> is <see cref="ECreationError.Unknown"/>.
    /// </summary>
    /// <param name="message">The error message for this exception.</param>
    public CreateException(string message): base(message) { }
  }
}
