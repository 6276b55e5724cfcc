using Authentication.Data.DomainObjects;

namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// This interface declares the functions to manage 
  /// <see cref="Role">Roles</see> in the data model.
  /// </summary>
  public interface IRoleDataManager:IRightsAssignableDataManager<Role> {
    /// <summary>
    /// Returns the <see cref="Role"/> with the specified name.
    /// </summary>
    /// <param name="roleName">
    /// The name <see cref="Role.Name">Name</see> of the
    /// <see cref="Role"/> to retrieve.
    /// </param>
    /// <returns>
    /// The <see cref="Role"/> with the supplied name or <c>null</c>
    /// if there is no such Role
    /// </returns>
    Role Get(string roleName);

    /// <summary>
    /// Deletes the <see cref="Role"/> to the data model. A 
    /// <see cref="DeleteException"/> will be thrown if users exist
    /// for this <see cref="Role"/>.
    /// </summary>
    /// <param name="role">The <see cref="Role"/> to delete.</param>
    void Delete(Role role);

    /// <summary>
    /// Saves the data of the provided <see cref="Role"/> within the data model.
    /// </summary>
    /// <param name="role">The <see cref="Role"/> whose data to save..</param>
    void Save(Role role);

    /// <summary>
    /// Renames the specified <see cref="Role"/> to the supplied name.
    /// </summary>
    /// <param name="role">The <see cref="Role"/> whose name to change.</param>
    /// <param name="newRoleName">The new name of the <see cref="Role"/>.</param>
    void Rename(Role role, string newRoleName);

    /// <summary>
    /// Creates a new Role, assigns the specified name to it, saves it and returns it.
    /// </summary>
    /// <param name="roleName">The name of the new role.</param>
    /// <returns>The newly created but already saved Role</returns>
    Role Create(string roleName);
  }
}
