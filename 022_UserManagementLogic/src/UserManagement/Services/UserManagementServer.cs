using System;
using Authentication.Common;
using Authentication.Services;
using ProfileManagement.Services;
using ProjectBase.Tools.Logging;
using ProjectBase.WCF;
using UserManagement.Core.Data.DataManagement;
using UserManagement.Data;
using UserManagement.DataManagement.DataManagers;
using UserManagement.Logic;

namespace UserManagement.Services
{
    /// <summary>
    /// The user-management server: the user store (the database of the connection strings
    /// "AuthenticationEntities" and, for the ASP.NET providers, the one they name) with the
    /// authentication, user-management and profile services on it, each hosted by a
    /// <see cref="ServerBase{T}"/> at the addresses that the configuration gives the service.
    /// </summary>
    public class UserManagementServer
    {
        private readonly DataManager _store;
        private readonly ServerBase[] _servers;

        /// <param name="administratorPassword">Password of the administrator account when it is
        /// created.</param>
        /// <param name="recoveryUserPassword">Password of the recovery account when it is
        /// created.</param>
        public UserManagementServer(Logger logger, string administratorPassword, string recoveryUserPassword, TimeSpan sessionTimeout, EAuthenticationMode mode)
        {
            // Opening the store creates the tables of a fresh database.
            _store = new DataManager(new UnitOfWorkFactory());
            var logic = new LogicService(_store);
            Provision(logic, administratorPassword);
            var sessions = new Sessions(sessionTimeout);
            _servers = new ServerBase[]
            {
                new ServerBase<AuthenticationService>(logger, new AuthenticationService(sessions, mode)),
                new ServerBase<UserManagementService>(logger, new UserManagementService(logic, sessions, recoveryUserPassword)),
                new ServerBase<ProfileManagementService>(logger, new ProfileManagementService(sessions))
            };
        }

        public void Start()
        {
            foreach (var server in _servers)
            {
                server.Start();
            }
        }

        public void Stop()
        {
            foreach (var server in _servers)
            {
                server.Stop();
            }
            _store.Dispose();
        }

        /// <summary>
        /// Creates what the user-management clients (Advise.User.Common.UserManagementClient) need
        /// to find at start-up and cannot create themselves: the administrator and form-only roles
        /// and the administrator account.
        /// </summary>
        private static void Provision(LogicService logic, string administratorPassword)
        {
            foreach (var role in new[] { Constants.TorbetorAdministratorRoleName, Constants.FormOnlyAuthenticationRoleName })
            {
                if (logic.GetRole(role) == null)
                {
                    logic.CreateRole(role).Save();
                }
            }
            if (logic.GetUser(Constants.AdministratorLogin) == null)
            {
                logic.CreateUser(Constants.AdministratorLogin, administratorPassword).Save();
            }
        }
    }
}
