/*
 * Runs each test on its own temporary data directory and checks provisioning, administration of
 * roles, rights, groups and users, sign-in and sessions, and per-user profiles. A final check
 * loads the monitoring contract without a server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using Advise.Authentication;
using Advise.Authentication.Proxies;
using Advise.Common.Tools.Logging;
using Advise.User.Common;
using Authentication.Common;
using ProfileManagement.Common;
using Security.Tests.UserStore;
using ServicesMonitoringTool.Api;
using UserManagement.Common;
using UserManagement.Services;
using Xunit;

namespace Security.Tests.UserServer
{
    /// <summary>
    /// The user-management server started in the configured domain on a fresh user store (ports
    /// 18910-18912 of Security.Tests.dll.config), used through 013's UserManagementClient and
    /// 032's ProfileManagementServiceClient.
    /// </summary>
    [Collection("UserStore")]
    public class UserServerTests
    {
        /// <summary>
        /// Runs setUp on the started server, then body with a new 013 client (which starts its
        /// provisioning at once).
        /// </summary>
        private static void WithServer(TimeSpan sessionTimeout, Action<UserManagementClient> body, Action<IUserManagementService> setUp = null)
        {
            // DataDirectory is AppDomain-wide, so each call points it at a new folder before the
            // server starts.
            var folder = Path.Combine(Path.GetTempPath(), "userserver-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            // The caller's timeout sets the session length, and form mode is what
            // GetAuthenticationMode reports later.
            var server = new UserManagementServer(LoggerHelper.Logger, "<ADMIN_PASSWORD>", "<RECOVERY_PASSWORD>", sessionTimeout, EAuthenticationMode.Form);
            server.Start();
            // Set-up runs through a separate service client before the test client exists, so its
            // roles and users are in place when provisioning starts.
            setUp?.Invoke(new UserManagementServiceClient("userManagementServiceEndpoint"));
            var client = new UserManagementClient(new AuthenticationServiceClient("authenticationServiceEndpoint"), new ProfileManagementServiceClient("profileManagementServiceEndpoint"));
            try
            {
                body(client);
            }
            finally
            {
                // Closed before the server stops, even when the body throws, so the next test can
                // bind the same endpoints.
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void ClientProvisionsRolesAndInternalAccounts()
        {
            ConfiguredDomain.Run(() => WithServer(TimeSpan.FromHours(1), client =>
            {
                // Runs on a worker task with a 60-second limit, so stuck provisioning fails the
                // test instead of hanging it.
                var roles = Task.Run(() => client.GetAllRolesInternal());
                Assert.True(roles.Wait(TimeSpan.FromSeconds(60)), "provisioning did not finish");
                // Set-up created two of the seven roles, so the client is expected to create the
                // other five. The result is sorted before comparing.
                Assert.Equal(new[] { "FormOnlyAuthentication", "TORBETOR Administrator", "Xsquare Configuration", "Xsquare Internal", "Xsquare JobManager", "Xsquare Monitoring", "Xsquare ThirdParty" },
                    roles.Result.OrderBy(r => r));
                Assert.Equal(new[] { "TORBETOR Administrator" }, client.GetUserByUsernameInternal("administrator").Roles);
                Assert.Equal(new[] { "FormOnlyAuthentication", "Xsquare Internal" }, client.GetUserByUsernameInternal("evsinternal").Roles.OrderBy(r => r));
                // This account comes only from provisioning, so a successful sign-in shows it was
                // created.
                Assert.NotNull(client.Authenticate("XsqJobManager", "<JOB_MANAGER_PASSWORD>"));
                Assert.Equal(new[] { "FormOnlyAuthentication", "Xsquare ThirdParty" }, client.GetUserByUsernameInternal("partner").Roles.OrderBy(r => r));
            }, service =>
            {
                service.CreateRole("XsquareMonitoring"); // renamed, the other roles are created
                service.CreateRole("Xsquare ThirdParty");
                service.CreateUser(new User { Username = "partner", Roles = new[] { "Xsquare ThirdParty" } }, "partner#1");
            }));
        }

        [Fact]
        public void AdministrationReachesTheStore()
        {
            ConfiguredDomain.Run(() => WithServer(TimeSpan.FromHours(1), client =>
            {
                client.CreateRole("Operators");
                client.CreateGroup("Editors");
                client.CreateUser(new User { Username = "alice", Email = "alice@example.org", Roles = new[] { "Operators" } }, "secret#1");
                Assert.Throws<FaultException<ObjectAlreadyExistsFault>>(() => client.CreateRole("Operators"));
                Assert.Throws<FaultException<UnknownRoleFault>>(() => client.CreateUser(new User { Username = "bob", Roles = new[] { "Nobody" } }, "secret#2"));

                client.AddOrUpdateRoleRightOnObjectType("Operators", "Job", new[] { new RightDetail { Operation = EOperation.Delete, ObjectScope = EObjectScope.AllObjects } });
                // A second call for the same role and object type replaces the first, so the
                // Delete right on jobs is gone, as the last CanI answer shows.
                client.AddOrUpdateRoleRightOnObjectType("Operators", "Job", new[]
                {
                    new RightDetail { Operation = EOperation.Read, ObjectScope = EObjectScope.AllObjects },
                    new RightDetail { Operation = EOperation.Update, ObjectScope = EObjectScope.ObjectsTheUserOwn }
                });
                client.AddOrUpdateRoleRightOnObject("Operators", "Clip", "42", new[] { EOperation.Delete });
                Func<EOperation, string, string, string, CanIDetail> ask = (operation, type, id, owner) =>
                    new CanIDetail { Username = "alice", Operation = operation, ObjectType = type, ObjectId = id, Owner = owner };
                // Trace: Read on any job is granted. Update is refused on another owner's job but
                // granted on the user's own. Delete on clip 42 comes from the per-object right.
                // Delete on jobs was replaced, so it is refused.
                Assert.Equal(new[] { true, false, true, true, false }, client.CanI(new[]
                {
                    ask(EOperation.Read, "Job", "7", "bob"), ask(EOperation.Update, "Job", "7", "bob"),
                    ask(EOperation.Update, "Job", "7", "alice"), ask(EOperation.Delete, "Clip", "42", "bob"), ask(EOperation.Delete, "Job", "7", "bob")
                }));
                client.DeleteRoleRight("Operators", "Clip", "42");
                client.InitializeRights("Operators", new List<KeyValuePair<string, RightDetail[]>>
                {
                    new KeyValuePair<string, RightDetail[]>("Server", new[] { new RightDetail { Operation = EOperation.Read } })
                });
                // InitializeRights is expected to replace every right of the role, leaving only
                // Server:Read.
                Assert.Equal(new[] { "Server:Read" }, client.GetRoleRights("Operators").Select(r => r.ObjectType + ":" + string.Join(",", r.Details.Select(d => d.Operation))));

                client.AddGroupObjectAssociation("Editors", "Job", "7");
                // Renaming a group keeps its associations, which are then found under the new
                // name.
                client.RenameGroup("Editors", "Writers");
                Assert.Equal(new[] { "Writers" }, client.GetGroupsAssociatedToObject("Job", "7"));
                client.DeleteGroupObjectAssociation("Writers", "Job", "7");
                client.DeleteGroup("Writers");

                client.RenameRole("Operators", "Staff");
                Assert.Equal(new[] { "Staff" }, client.GetUserByUsername("alice").Roles);
                // A role still held by a user cannot be deleted, so the user is deleted first.
                Assert.Throws<FaultException<CannotDeleteObjectFault>>(() => client.DeleteRole("Staff"));
                client.DeleteUser("alice");
                client.DeleteRole("Staff");
                Assert.DoesNotContain("Staff", client.GetAllRoles());
                Assert.Empty(client.GetAllGroups());
                Assert.Null(client.GetUserByUsername("alice"));
            }));
        }

        [Fact]
        public void AuthenticationPassesThrough()
        {
            ConfiguredDomain.Run(() => WithServer(TimeSpan.FromHours(1), client =>
            {
                client.CreateUser(new User { Username = "dana", Email = "dana@example.org", Roles = new string[0] }, "secret#4");
                Assert.Throws<FaultException<ValidateUserFault>>(() => client.Authenticate("dana", "wrong#pw"));
                Assert.Throws<FaultException<ValidateUserFault>>(() => client.AuthenticateWithNtlmCredentials());

                // The upper-case address still signs in, so the email lookup ignores case.
                var token = client.AuthenticateWithEmail("DANA@example.org", "secret#4");
                // With a one-hour timeout, a fresh session has between 3500 and 3600 seconds left.
                Assert.InRange(client.GetRemainingSessionTime(), 3500, 3600);
                Assert.Equal(EAuthenticationMode.Form, client.GetAuthenticationMode());
                Assert.Equal("dana", client.GetUserByToken(token).Username);
                client.Logout(token);
                Assert.Throws<FaultException<InvalidTokenFault>>(() => client.GetUserByToken(token));
                Assert.Throws<FaultException<InvalidTokenFault>>(() => client.GetUsers(token));
            }));
        }

        [Fact]
        public void ExpiredTokenIsRefused()
        {
            // A zero timeout expires the token at once, so the next calls raise session-expired
            // faults rather than invalid-token faults.
            ConfiguredDomain.Run(() => WithServer(TimeSpan.Zero, client =>
            {
                var token = client.Authenticate("administrator", "<ADMIN_PASSWORD>");
                Assert.Throws<FaultException<SessionExpiredFault>>(() => client.GetUsers(token));
                Assert.Throws<FaultException<SessionExpiredFault>>(() => client.GetRemainingSessionTime());
            }));
        }

        [Fact]
        public void ProfilesOfTheCallerAndOfNamedUsers()
        {
            ConfiguredDomain.Run(() => WithServer(TimeSpan.FromHours(1), client =>
            {
                var token = client.Authenticate("administrator", "<ADMIN_PASSWORD>");
                // One channel sends the caller's token and works on the caller's own profile. The
                // other names the user explicitly and sends no token.
                using (var own = new UnitOfWork<ProfileManagementServiceClient, IProfileManagementService>(token, "profileManagementServiceEndpoint"))
                using (var named = new ProfileManagementServiceClient("profileManagementServiceEndpoint"))
                {
                    own.ExecuteOnServer(p => p.SaveProfile("theme", "dark"));
                    named.SaveProfileForUser("administrator", "lang", "fr");
                    own.ExecuteOnServer(p => Assert.Equal("fr", p.GetProfile("lang")));
                    // Values written through one channel are read through the other, and the user
                    // name matches regardless of case.
                    Assert.Equal("dark", named.GetProfileForUser("Administrator", "theme"));

                    own.ExecuteOnServer(p => p.DeleteProfile("theme"));
                    named.DeleteProfileForUser("administrator", "lang");
                    own.ExecuteOnServer(p => Assert.Throws<FaultException<KeyNotFoundFault>>(() => p.GetProfile("theme")));
                    Assert.Throws<FaultException<KeyNotFoundFault>>(() => named.GetProfileForUser("administrator", "lang"));
                    Assert.Throws<FaultException<UnknownUserFault>>(() => named.SaveProfileForUser("nobody", "lang", "fr"));
                    // Without a token, the caller-scoped operation is refused.
                    Assert.Throws<FaultException<InvalidTokenFault>>(() => named.GetProfile("theme"));
                }
            }));
        }

        [Fact]
        public void ServicesMonitoringToolContractLoads()
        {
            var contract = ContractDescription.GetContract(typeof(IServicesMonitoringToolApi));
            Assert.Equal(6, contract.Operations.Count);
        }
    }
}
