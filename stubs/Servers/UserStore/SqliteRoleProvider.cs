// Stand-in for: System.Web.Security.SqlRoleProvider (ASP.NET roles on SQL Server). Roles live in
// aspnet_Roles and aspnet_UsersInRoles of the SQLite user store.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Web.Security;
using Mono.Data.Sqlite;

namespace Stubs.Servers.UserStore
{
    public class SqliteRoleProvider : RoleProvider
    {
        private string _connectionStringName;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _connectionStringName = config["connectionStringName"];
            // ApplicationName is never used in a query, so roles are shared by all applications,
            // unlike SqlRoleProvider.
            ApplicationName = config["applicationName"] ?? "/";
        }

        public override string ApplicationName { get; set; }

        public override void CreateRole(string roleName)
        {
            // No check here refuses a role name containing a comma, which SqlRoleProvider rejects.
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                if (RoleId(connection, roleName) != null)
                {
                    throw new ProviderException("The role '" + roleName + "' already exists.");
                }
                UserStoreDatabase.Execute(connection, "INSERT INTO aspnet_Roles (RoleId, RoleName) VALUES (@p0, @p1)", Guid.NewGuid(), roleName);
            }
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                var roleId = RoleId(connection, roleName);
                if (roleId == null)
                {
                    return false;
                }
                if (throwOnPopulatedRole && Convert.ToInt64(UserStoreDatabase.Scalar(connection, "SELECT COUNT(*) FROM aspnet_UsersInRoles WHERE RoleId = @p0", roleId)) > 0)
                {
                    throw new ProviderException("The role '" + roleName + "' still has users.");
                }
                UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_UsersInRoles WHERE RoleId = @p0", roleId);
                UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_Roles WHERE RoleId = @p0", roleId);
                return true;
            }
        }

        public override bool RoleExists(string roleName)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                return RoleId(connection, roleName) != null;
            }
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                foreach (var username in usernames)
                {
                    foreach (var roleName in roleNames)
                    {
                        // A user already in the role is skipped and a missing user throws, whereas
                        // SqlRoleProvider throws for the first and creates the missing user.
                        UserStoreDatabase.Execute(connection, "INSERT OR IGNORE INTO aspnet_UsersInRoles (UserId, RoleId) VALUES (@p0, @p1)",
                            Existing(SqliteMembershipProvider.UserId(connection, username), "user", username), Existing(RoleId(connection, roleName), "role", roleName));
                    }
                }
            }
        }

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                foreach (var username in usernames)
                {
                    foreach (var roleName in roleNames)
                    {
                        // A missing user, role or link deletes nothing and raises no error, unlike
                        // SqlRoleProvider, which throws.
                        UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_UsersInRoles WHERE UserId = @p0 AND RoleId = @p1",
                            SqliteMembershipProvider.UserId(connection, username), RoleId(connection, roleName));
                    }
                }
            }
        }

        public override string[] GetRolesForUser(string username)
        {
            return Names("SELECT r.RoleName FROM aspnet_Roles r JOIN aspnet_UsersInRoles ur ON ur.RoleId = r.RoleId JOIN aspnet_Users u ON u.UserId = ur.UserId WHERE u.UserName = @p0", username);
        }

        public override string[] GetUsersInRole(string roleName)
        {
            return Names("SELECT u.UserName FROM aspnet_Users u JOIN aspnet_UsersInRoles ur ON ur.UserId = u.UserId JOIN aspnet_Roles r ON r.RoleId = ur.RoleId WHERE r.RoleName = @p0", roleName);
        }

        private string[] Names(string sql, string name)
        {
            var names = new List<string>();
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            using (var command = UserStoreDatabase.Command(connection, sql, name))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
            }
            return names.ToArray();
        }

        private static Guid? RoleId(SqliteConnection connection, string roleName)
        {
            return UserStoreDatabase.Scalar(connection, "SELECT RoleId FROM aspnet_Roles WHERE RoleName = @p0", roleName) as Guid?;
        }

        private static Guid Existing(Guid? id, string kind, string name)
        {
            if (id == null)
            {
                throw new ProviderException("The " + kind + " '" + name + "' does not exist.");
            }
            return id.Value;
        }

        /// <summary>
        /// These throw NotSupportedException here, while SqlRoleProvider implements them.
        /// </summary>
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }

        public override string[] GetAllRoles() { throw new NotSupportedException(); }

        public override bool IsUserInRole(string username, string roleName) { throw new NotSupportedException(); }
    }
}
