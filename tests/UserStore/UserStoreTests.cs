/*
 * Exercises the user store end to end. Each test body calls NewStore for an empty SQLite folder,
 * wraps the DataManager in a LogicService, and seeds roles, groups and users through the Role and
 * User helpers. It then checks lookups, rights, permission decisions and per-user profiles. The
 * bodies are static methods handed to ConfiguredDomain.Run. NewStore must come first in each body
 * because it repoints DataDirectory, and every later DataManager in that body opens the same
 * folder. One body disposes and rebuilds the DataManager twice to check that saved data outlives a
 * single manager.
 */
using System;
using System.IO;
using System.Linq;
using ProfileManagement.Data;
using UserManagement.Core.Data.DataManagement;
using UserManagement.Data;
using UserManagement.DataManagement.DataManagers;
using UserManagement.Logic;
using Xunit;

namespace Security.Tests.UserStore
{
    /// <summary>
    /// The user store on a fresh SQLite file per test (users.db under |DataDirectory|), run in an
    /// AppDomain that reads Security.Tests.dll.config. The tests share that domain's state
    /// (DataDirectory, the ASP.NET providers, TCache), so they run in one collection.
    /// </summary>
    [Collection("UserStore")]
    public class UserStoreTests
    {
        /// <summary>
        /// Each call points DataDirectory at a new GUID-named folder, so every test starts from an
        /// empty database and earlier runs leave nothing behind. The folders are never deleted. A
        /// DataManager built later in the same domain without this helper still uses the folder set
        /// here, which is what the persistence test relies on.
        /// </summary>
        private static DataManager NewStore()
        {
            var folder = Path.Combine(Path.GetTempPath(), "userstore-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            return new DataManager(new UnitOfWorkFactory());
        }

        /// <summary>
        /// The role is saved before its right is built and saved again after the right is added.
        /// With a null objectType the role gets no rights, as "Operators" in the first test.
        /// objectId may be null, as several callers pass it.
        /// </summary>
        private static RoleLogic Role(LogicService logic, string name, string objectType, string objectId, params RightDetailLogic[] details)
        {
            var role = logic.CreateRole(name);
            role.Save();
            if (objectType != null)
            {
                role.Rights.Add(logic.CreateRight(role, objectType, objectId, details));
                role.Save();
            }
            return role;
        }

        /// <summary>
        /// Every user gets the password "secret#1", which the first test relies on when it checks
        /// that the old password stops validating. The role and groups are looked up by name, and
        /// the tests always create them before calling this helper.
        /// </summary>
        private static UserLogic User(LogicService logic, string name, string email, string role, params string[] groups)
        {
            var user = logic.CreateUser(name, "secret#1");
            user.Email = email;
            if (role != null) user.Roles.Add(logic.GetRole(role));
            foreach (var group in groups) user.Groups.Add(logic.GetGroup(group));
            user.Save();
            return user;
        }

        [Fact]
        public void AdministersUsersThroughLogicService()
        {
            ConfiguredDomain.Run(AdministersUsersThroughLogicServiceBody);
        }

        private static void AdministersUsersThroughLogicServiceBody()
        {
            using (var store = NewStore())
            {
                var logic = new LogicService(store);
                Role(logic, "Operators", null, null);
                logic.CreateGroup("Editors").Save();
                User(logic, "alice", "alice@example.org", "Operators", "Editors");

                // The upper-case name still finds "alice", so user lookup ignores case.
                var alice = logic.GetUser("ALICE");
                Assert.Equal(new[] { "Operators" }, alice.Roles.Select(r => r.RoleName));
                Assert.Equal(new[] { "Editors" }, alice.Groups.Select(g => g.GroupName));
                // Mallory reuses alice's email, so creating that user throws
                // EmailAlreadyInUseException out of this helper.
                Assert.Throws<EmailAlreadyInUseException>(() => User(logic, "mallory", "alice@example.org", null));

                // Email and password changes take effect only through Save. After it, the lookup
                // by the new email works and only the new password validates.
                alice.Email = "alice@example.net";
                alice.Password = "newer#pass";
                alice.Save();
                Assert.Equal("alice", logic.GetUserByEmail("alice@example.net").UserName);
                Assert.False(alice.ValidateUser("secret#1"));
                Assert.True(alice.ValidateUser("newer#pass"));
                // ResetPassword returns the generated password, and it validates once the user is
                // saved.
                var reset = alice.ResetPassword();
                alice.Save();
                Assert.True(alice.ValidateUser(reset));

                // The role cannot be deleted while alice still holds it. Once alice is deleted,
                // the same Delete succeeds.
                Assert.Throws<DeleteException>(() => logic.GetRole("Operators").Delete());
                alice.Delete();
                Assert.Null(logic.GetUser("alice"));
                logic.GetRole("Operators").Delete();
                Assert.Null(logic.GetRole("Operators"));
            }
        }

        [Fact]
        public void KeepsRightsThroughRenamesAndRefusesDuplicates()
        {
            ConfiguredDomain.Run(KeepsRightsThroughRenamesAndRefusesDuplicatesBody);
        }

        private static void KeepsRightsThroughRenamesAndRefusesDuplicatesBody()
        {
            using (var store = NewStore())
            {
                var logic = new LogicService(store);
                // Viewers gets one right on the "Job" type with two details: Read on all objects,
                // and an operation string "Publish".
                var viewers = Role(logic, "Viewers", "Job", null, new RightDetailLogic(EOperation.Read, EObjectScope.AllObjects), new RightDetailLogic(EOperation.UseOperationString, null, "Publish"));
                // A second right for the same role and object type is refused by Rights.Add
                // itself, before any Save.
                Assert.Throws<RightAlreadyExistsException>(() => viewers.Rights.Add(logic.CreateRight(viewers, "Job")));
                var editors = logic.CreateGroup("Editors");
                editors.Rights.Add(logic.CreateRight(editors, "Job", "42", new[] { new RightDetailLogic(EOperation.Read) }));
                editors.Save();
                var archive = logic.CreateGroup("Archive");
                archive.Rights.Add(logic.CreateRight(archive, "Job", "42"));
                archive.Save();

                Assert.Equal(new[] { "Archive", "Editors" }, logic.GetGroupsByObject("Job", "42").OrderBy(n => n));
                // Archive keeps existing as a group; only its right on Job 42 is removed.
                logic.GetRight(logic.GetGroup("Archive"), "Job", "42").Delete();
                Assert.Null(logic.GetRight(logic.GetGroup("Archive"), "Job", "42"));

                viewers.Rename("Readers");
                // "archive" differs from the existing "Archive" only in case and is still refused.
                // The failed rename leaves "Editors" unchanged.
                Assert.Throws<CreateException>(() => logic.GetGroup("Editors").Rename("archive"));
                Assert.Equal("Editors", logic.GetGroup("Editors").GroupName);
                logic.GetGroup("Editors").Rename("Writers");
                Assert.Null(logic.GetRole("Viewers"));
                // The right and both details follow the rename to "Readers". The Read detail
                // reports "Read" as its OperationString, and the other detail reports "Publish".
                Assert.Equal(new[] { "Publish", "Read" }, logic.GetRight(logic.GetRole("Readers"), "Job").Details.Select(d => d.OperationString).OrderBy(o => o));
                // After the rename only "Writers" is listed, because Archive's right was deleted
                // above.
                Assert.Equal(new[] { "Writers" }, logic.GetGroupsByObject("Job", "42"));
            }
        }

        [Fact]
        public void DecidesOperationsByObjectScope()
        {
            ConfiguredDomain.Run(DecidesOperationsByObjectScopeBody);
        }

        private static void DecidesOperationsByObjectScopeBody()
        {
            using (var store = NewStore())
            {
                var logic = new LogicService(store);
                Role(logic, "Operators", "Doc", null,
                    new RightDetailLogic(EOperation.Read, EObjectScope.AllObjects),
                    new RightDetailLogic(EOperation.Update, EObjectScope.ObjectsTheUserOwn),
                    new RightDetailLogic(EOperation.Delete, EObjectScope.ObjectsCreatedByUserInSameGroup));
                logic.CreateGroup("Team").Save();
                logic.CreateGroup("Others").Save();
                User(logic, "alice", "alice@example.org", "Operators", "Team");
                User(logic, "bob", "bob@example.org", null, "Team");
                User(logic, "carol", "carol@example.org", null, "Others");
                var alice = logic.GetUser("alice");
                // The owner name is resolved through logic.GetUser, which the IsAllowed scopes
                // need in order to compare groups.
                Func<EOperation, string, bool> allowed = (operation, owner) => alice.IsAllowed(operation, "Doc", "1", owner, logic.GetUser);

                // AllObjects grants Read whatever the owner is, here carol from another group.
                Assert.True(allowed(EOperation.Read, "carol"));
                Assert.True(allowed(EOperation.Update, "alice"));
                // ObjectsTheUserOwn grants Update only when alice is the owner.
                Assert.False(allowed(EOperation.Update, "bob"));
                // ObjectsCreatedByUserInSameGroup allows bob's object because bob shares Team with
                // alice, and refuses carol's because carol is only in Others.
                Assert.True(allowed(EOperation.Delete, "bob"));
                Assert.False(allowed(EOperation.Delete, "carol"));
                // The role has no Create detail, so Create is refused.
                Assert.False(allowed(EOperation.Create, "alice"));
                // Bob has no role at all, so even Read on his own object is refused.
                Assert.False(logic.GetUser("bob").IsAllowed(EOperation.Read, "Doc", "1", "bob", logic.GetUser));
                // For the same-group scope, an owner that GetUser cannot find raises
                // CannotResolveGroupOwnerException instead of returning false.
                Assert.Throws<CannotResolveGroupOwnerException>(() => allowed(EOperation.Delete, "nobody"));
            }
        }

        [Fact]
        public void KeepsAProfilePerUser()
        {
            ConfiguredDomain.Run(KeepsAProfilePerUserBody);
        }

        private static void KeepsAProfilePerUserBody()
        {
            // This creates the fresh folder and disposes the manager at once. Profiles are reached
            // only through ProfileFactory.
            NewStore().Dispose();
            var profile = ProfileFactory.GetUserProfile("alice");
            // A key that was never set throws KeyNotFoundException on read rather than returning
            // null.
            Assert.Throws<KeyNotFoundException>(() => profile["theme"]);
            profile["theme"] = "dark";
            profile["lang"] = "fr";
            // Writing an existing key replaces it. A new profile object for alice below sees
            // "light" and "fr".
            profile["theme"] = "light";
            ProfileFactory.GetUserProfile("bob")["theme"] = "blue";

            var again = ProfileFactory.GetUserProfile("alice");
            Assert.Equal("light", again["theme"]);
            Assert.Equal("fr", again["lang"]);
            again.Delete("theme");
            // The deletion is visible through a newly fetched profile. Deleting the same key again
            // also throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => ProfileFactory.GetUserProfile("alice")["theme"]);
            Assert.Throws<KeyNotFoundException>(() => again.Delete("theme"));
            // Bob's profile is unaffected by alice's writes and deletes.
            Assert.Equal("blue", ProfileFactory.GetUserProfile("bob")["theme"]);
        }

        [Fact]
        public void SecondDataManagerSeesWhatTheFirstSaved()
        {
            ConfiguredDomain.Run(SecondDataManagerSeesWhatTheFirstSavedBody);
        }

        private static void SecondDataManagerSeesWhatTheFirstSavedBody()
        {
            // This body is not in a using block. Each of the three managers is disposed explicitly
            // before the next one opens the same folder.
            var store = NewStore();
            var logic = new LogicService(store);
            Role(logic, "Operators", "Job", null, new RightDetailLogic(EOperation.Read, EObjectScope.AllObjects));
            var team = logic.CreateGroup("Team");
            team.Rights.Add(logic.CreateRight(team, "Job", "7"));
            team.Save();
            var old = logic.CreateGroup("Old");
            old.Rights.Add(logic.CreateRight(old, "Job", "8"));
            old.Save();
            User(logic, "alice", "alice@example.org", "Operators", "Team");
            store.Dispose();

            // No NewStore here, so this manager opens the database the first one saved to.
            store = new DataManager(new UnitOfWorkFactory());
            logic = new LogicService(store);
            var alice = logic.GetUser("alice");
            Assert.Equal("alice@example.org", alice.Email);
            Assert.Equal(new[] { "Operators" }, alice.Roles.Select(r => r.RoleName));
            Assert.Equal(new[] { "Team" }, alice.Groups.Select(g => g.GroupName));
            Assert.Equal("Read", logic.GetRight(logic.GetRole("Operators"), "Job").Details.Single().OperationString);
            // The rename and the delete are made through the second manager and checked through
            // the third.
            logic.GetGroup("Team").Rename("Crew");
            logic.GetGroup("Old").Delete();
            store.Dispose();

            store = new DataManager(new UnitOfWorkFactory());
            logic = new LogicService(store);
            // Job 7's right followed Team's rename to Crew.
            Assert.Equal(new[] { "Crew" }, logic.GetGroupsByObject("Job", "7"));
            // A new group reusing the name "Old" has no rights, so deleting the group also removed
            // its right on Job 8.
            logic.CreateGroup("Old").Save();
            store.Dispose();
            store = new DataManager(new UnitOfWorkFactory());
            Assert.Empty(new LogicService(store).GetGroup("Old").Rights);
            store.Dispose();
        }
    }
}
