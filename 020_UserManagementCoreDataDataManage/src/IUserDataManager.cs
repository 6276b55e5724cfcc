using System;
using System.Collections.Generic;
using Authentication.Data.DomainObjects;

namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// Declares the functions to manage <see cref="User">users</see>.
  /// </summary>
  public interface IUserDataManager  {  
    /// <summary>
    /// Gets all <see cref="User">Users</see>.
    /// </summary>
    IEnumerable<User> GetAll(); 
    
    /// <summary>
    /// Refreshes all <see cref="User">Users</see> with changes 
    /// of the underlying data store.
    /// </summary>
    void RefreshUsers();

    /// <summary>
    /// Gets the <see cref="User"/> that is identified by the supplied
    /// <see cref="User.Login">login</see>.
    /// </summary>
    User Get(string userName);

    /// <summary>
    /// Get the <see cref="User">User</see> that uses the supplied email
    /// as his <see cref="User.Email" />
    /// </summary>
    /// <param name="email">The email to lookup the User.</param>
    /// <returns>
    /// The User that uses the supplied email, or <c>null</c> if there exists
    /// no User that uses the supplied email.
    /// </returns>
    User GetByEmail(string email);
    
    /// <summary>
    /// Creates a new <see cref="User" />, saves it and returns it
    /// </summary>
    /// <param name="userName">The user name for the new user.</param>
    /// <param name="password">The password for the new user.</param>
    /// <returns>
    /// A <see cref="User">User</see> whose data was saved within the underlying data store
    /// and <see cref="User.Login">Login</see> name is set to the
    /// supplied user name.
    /// </returns>
    User Create(string userName, string password);

    /// <summary>
    /// Creates a new <see cref="User"/> with the specified password 
    /// and name. It will also automatically assign
    ///  <see cref="Constants.FormOnlyAuthenticationRoleName" /> role
    /// to the user, if such a role exists.
    /// </summary>
    /// <param name="userName">The name of the new user.</param>
    /// <param name="password">The password of the new user.</param>
    /// <returns>A new <see cref="User"/> with the specified data.</returns>
    User CreateFormOnlyUser(string userName, string password);
    
    /// <summary>
    /// Changes the old password of the <see cref="User"/> to the
    /// supplied password.
    /// </summary>
    /// <param name="userName">The user name of the user.</param>
    /// <param name="password">The new password of the user.</param>
    void ChangePassword(string userName, string password);

    /// <summary>
    /// Gets the <see cref="IRoleDataManager">DataManager</see> that is used to
    /// assign and share <see cref="Role">Roles</see> within this DataManager.
    /// </summary>
    IRoleDataManager RoleDataManager { get; }

    /// <summary>
    /// Gets the <see cref="IGroupDataManager">DataManager</see> that is used to
    /// assign and share <see cref="Group">Group</see> within this DataManager.
    /// </summary>
    IGroupDataManager GroupDataManager { get; }
    
    /// <summary>
    /// Saves all data of the supplied user to the underlying data store.
    /// </summary>
    /// <param name="user">The <see cref="User">User</see> whose data to save.</param>
    void Save(User user);
    
    /// <summary>
    /// Validates whether the supplied user whose login and password fit.
    /// </summary>
    /// <param name="userName">The user name of the user.</param>
    /// <param name="password">The password of the user.</param>
    /// <returns>
    /// <c>true</c>: A user exists with this login name and password
    /// <c>false</c>: No such user exists
    /// </returns>
    bool Validate(string userName, string password);

    /// <summary>
    /// Deletes the supplied user by its entirety, therefore including all
    /// of its roles, rights and contained data for this user.
    /// </summary>
    /// <param name="user">The <see cref="User">User</see> to delete.</param>
    void Delete(User user);

    /// <summary>
    /// Gets the last time this user logged in.
    /// </summary>
    DateTime GetLastLoginDate(string userName);

    /// <summary>
    /// Resets the password of the user with the given login and returns a string rather than taking
    /// a new password, unlike ChangePassword, which receives the new value from the caller.
    /// Whatever is returned is the only result handed back to the caller, so it must be passed on
    /// before it is discarded, since the manager gives no other way to read it later. The returned
    /// string should not be written to logs or kept longer than the caller needs it.
    /// </summary>
    string ResetPassword(string userName);

    /// <summary>
    /// Changes the stored e-mail of the user with the given login. GetByEmail returns a single user
    /// or null for an address, so lookups by e-mail assume one user per address; giving two users
    /// the same address leaves GetByEmail with more than one candidate. Like ChangePassword, this
    /// takes the login name rather than a User object, so it acts on stored data by name and not on
    /// a User instance the caller may still hold unsaved.
    /// </summary>
    void ChangeEmail(string userName, string email);
  }
}
