using Authentication.Data.DomainObjects;

namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// This interface declares the functions to manage <see cref="Group">Groups</see>.
  /// </summary>
  public interface IGroupDataManager: IRightsAssignableDataManager<Group> {
    /// <summary>
    /// Saves the data of the provided <see cref="Group"/> within the
    /// data model.
    /// </summary>
    /// <param name="group">
    /// The <see cref="Group"/> whose data to save.
    /// </param>
    void Save(Group group);

    /// <summary>
    /// Deletes the provided <see cref="Group"/> from the
    /// underlying data model.
    /// </summary>
    /// <param name="group">
    /// The <see cref="Group"/> to delete.
    /// </param>
    void Delete(Group group);

    /// <summary>
    /// Renames the specified <see cref="Group"/> to the supplied name.
    /// </summary>
    /// <param name="group">
    /// The <see cref="Group"/> whose name to change.
    /// </param>
    /// <param name="newGroupName">The new name of the <see cref="Group"/>.</param>
    void Rename(Group group, string newGroupName);

    /// <summary>
    /// Returns the <see cref="Group">Group</see> with the specified name
    /// </summary>
    /// <param name="groupName">
    /// The <see cref="Group.Name">Name</see> of the <see cref="Group"/>
    /// to get.
    /// </param>
    /// <returns>
    /// The <see cref="Group"/> with the supplied name or <c>null</c>
    /// if there is no such <see cref="Group"/>
    /// </returns>
    Group Get(string groupName);
  }
}
