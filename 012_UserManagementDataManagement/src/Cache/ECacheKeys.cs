/*
 * Four cache key values, one each for users, roles, rights and group.
 */
namespace UserManagement.DataManagement.Cache {
  public enum ECacheKeys {
    Users,
    Roles,
    Rights,
    Group
  }
}
