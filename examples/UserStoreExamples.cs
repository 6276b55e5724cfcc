/*
 * Four console commands over the user store: each points the store at a folder, opens a
 * DataManager, wraps it in a LogicService and then works on users, roles, groups, rights or
 * profiles. Open always calls SetFolder before it builds the DataManager, because SetFolder sets
 * the app domain's DataDirectory that the store's location is resolved against. Admin reads a
 * script and hands each line's words to Run, which maps the first word onto LogicService calls. A
 * failing line is printed and the script goes on. Profile skips the DataManager and goes through
 * ProfileFactory once the folder is set.
 */
using System;
using System.IO;
using System.Linq;
using ProfileManagement.Data;
using UserManagement.Data;
using UserManagement.DataManagement.DataManagers;
using UserManagement.Logic;

namespace Security.Examples
{
    /// <summary>
    /// The user store (022 LogicService over 012 DataManager over 030 EF4, accounts through the
    /// membership and role providers, profiles through 021) on the SQLite file users.db in the
    /// folder the user names; a missing file is created.
    /// </summary>
    public static class UserStoreExamples
    {
        /// <summary>
        /// users-admin &lt;db-folder&gt; &lt;script&gt;: runs the administration commands of the
        /// script, one per line (see samples/userstore-admin.txt), and prints each result.
        /// </summary>
        public static int Admin(string[] args)
        {
            // Any argument count other than two prints the usage and returns 1.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: users-admin <db-folder> <script>");
                return 1;
            }
            // The manager and logic are locals that a restart line replaces together, so later
            // lines always use the current pair.
            var manager = Open(args[0]);
            var logic = new LogicService(manager);
            // Each line is trimmed, and blank lines and lines starting with # are skipped, so "  #
            // note" is dropped.
            foreach (var line in File.ReadAllLines(args[1]).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                Console.WriteLine("> " + line);
                // A null separator array splits on any whitespace, and RemoveEmptyEntries
                // collapses runs of it, so "create-user  bob  pw" gives three words.
                var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (w[0] == "restart")
                    {
                        // The old manager is disposed before its replacement is built. SetFolder
                        // is not called again, so the new DataManager uses the DataDirectory that
                        // Open already set.
                        manager.Dispose();
                        manager = new DataManager(new UnitOfWorkFactory());
                        logic = new LogicService(manager);
                        Console.WriteLine("  new DataManager on the same file");
                    }
                    else
                    {
                        // A line with too few words throws IndexOutOfRangeException inside Run,
                        // and the catch below reports it like any other refusal.
                        Run(logic, w);
                    }
                }
                catch (Exception e)
                {
                    // Every exception is reported and the loop moves on to the next line. A
                    // message that begins with "Exception of type" is the default text, so it is
                    // dropped and only the type name is shown.
                    Console.WriteLine("  refused: " + e.GetType().Name + (e.Message.StartsWith("Exception of type") ? "" : ": " + e.Message));
                }
            }
            // This disposes whichever manager is current after any restarts.
            manager.Dispose();
            // The result is 0 even when some lines were refused.
            return 0;
        }

        /// <summary>
        /// users-allowed &lt;db-folder&gt; &lt;user&gt; &lt;operation&gt; &lt;object-type&gt;
        /// &lt;object-id|-&gt; &lt;owner&gt;: whether the user may do the operation on the object.
        /// </summary>
        public static int Allowed(string[] args)
        {
            if (args.Length != 6)
            {
                Console.WriteLine("usage: users-allowed <db-folder> <user> <operation> <object-type> <object-id|-> <owner>");
                return 1;
            }
            // The using block disposes the manager on every return path inside it.
            using (var manager = Open(args[0]))
            {
                var logic = new LogicService(manager);
                var user = logic.GetUser(args[1]);
                if (user == null)
                {
                    Console.WriteLine("no user " + args[1]);
                    return 1;
                }
                EOperation operation;
                // The question text is built once so that the yes/no line and the unknown-owner
                // line share it.
                var question = user.UserName + " may " + args[2] + " " + args[3] + "/" + args[4] + " owned by " + args[5] + ": ";
                try
                {
                    // A name that parses as EOperation uses the enum overload, and any other text
                    // is passed as an operation string. Id turns "-" or "*" into null.
                    // logic.GetUser is passed so that IsAllowed can look up users by name.
                    var allowed = Enum.TryParse(args[2], out operation)
                        ? user.IsAllowed(operation, args[3], Id(args[4]), args[5], logic.GetUser)
                        : user.IsAllowed(args[2], args[3], Id(args[4]), args[5], logic.GetUser);
                    Console.WriteLine(question + (allowed ? "yes" : "no"));
                    // The exit codes are 0 for allowed, 2 for denied, 3 for an unresolved owner,
                    // and 1 for bad usage or an unknown user.
                    return allowed ? 0 : 2;
                }
                catch (CannotResolveGroupOwnerException)
                {
                    Console.WriteLine(question + "unknown owner");
                    return 3;
                }
            }
        }

        /// <summary>
        /// users-profile &lt;db-folder&gt; &lt;user&gt; get|set|delete &lt;key&gt; [value]: one
        /// key of the user's profile.
        /// </summary>
        public static int Profile(string[] args)
        {
            // At least four arguments are needed, and "set" needs exactly five while the other
            // actions must not have five. "get bob key x" is refused because false differs from
            // true, but six arguments with "get" pass because both sides are false.
            if (args.Length < 4 || (args[2] == "set") != (args.Length == 5))
            {
                Console.WriteLine("usage: users-profile <db-folder> <user> get|set|delete <key> [value]");
                return 1;
            }
            // Only the folder is set here; ProfileFactory is then used without a DataManager.
            SetFolder(args[0]);
            var profile = ProfileFactory.GetUserProfile(args[1]);
            try
            {
                // Any action other than set or delete, a misspelled one included, falls through to
                // the read branch.
                switch (args[2])
                {
                    case "set":
                        profile[args[3]] = args[4];
                        Console.WriteLine(args[1] + ": " + args[3] + " = " + args[4]);
                        break;
                    case "delete":
                        profile.Delete(args[3]);
                        Console.WriteLine(args[1] + ": " + args[3] + " deleted");
                        break;
                    default:
                        Console.WriteLine(args[1] + ": " + args[3] + " = " + profile[args[3]]);
                        break;
                }
                return 0;
            }
            catch (KeyNotFoundException)
            {
                // Reading or deleting a key the profile does not have ends here with exit code 2.
                Console.WriteLine(args[1] + ": no key " + args[3]);
                return 2;
            }
        }

        /// <summary>
        /// users-show &lt;db-folder&gt;: what a new DataManager reads from the file.
        /// </summary>
        public static int Show(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: users-show <db-folder>");
                return 1;
            }
            // A fresh DataManager is opened, so the listing shows what was stored, not what
            // another manager holds in memory.
            using (var manager = Open(args[0]))
            {
                var logic = new LogicService(manager);
                foreach (var user in logic.GetUsers())
                {
                    // Roles and groups are joined with commas inside brackets; an empty list
                    // prints as [].
                    Console.WriteLine("user " + user.UserName + " <" + user.Email + "> roles [" + string.Join(", ", user.Roles.Select(r => r.RoleName))
                        + "] groups [" + string.Join(", ", user.Groups.Select(g => g.GroupName)) + "]");
                }
                foreach (var role in logic.GetRoles())
                {
                    Console.WriteLine("role " + role.RoleName + Rights(role));
                }
                foreach (var group in logic.GetGroups())
                {
                    Console.WriteLine("group " + group.GroupName + Rights(group));
                }
            }
            return 0;
        }

        /// <summary>
        /// The first word picks the command and the rest are positional arguments, with comma lists
        /// split by List. The results of GetRole, GetGroup and GetUser are used without null
        /// checks, so any exception they cause reaches the catch in Admin.
        /// </summary>
        private static void Run(LogicService logic, string[] w)
        {
            switch (w[0])
            {
                // A created role or group is only stored by Save, while rename and delete act on
                // the loaded object directly.
                case "create-role": logic.CreateRole(w[1]).Save(); break;
                case "rename-role": logic.GetRole(w[1]).Rename(w[2]); break;
                case "delete-role": logic.GetRole(w[1]).Delete(); break;
                case "create-group": logic.CreateGroup(w[1]).Save(); break;
                case "rename-group": logic.GetGroup(w[1]).Rename(w[2]); break;
                case "delete-group": logic.GetGroup(w[1]).Delete(); break;
                case "create-user":
                    var created = logic.CreateUser(w[1], w[2]);
                    // An optional fourth word sets the email before the first Save.
                    if (w.Length > 3) created.Email = w[3];
                    created.Save();
                    break;
                case "set-email": Edit(logic, w[1], u => u.Email = w[2]); break;
                case "set-password": Edit(logic, w[1], u => u.Password = w[2]); break;
                // The role list is replaced, not merged: it is cleared, then each comma-separated
                // name is added. "set-roles bob a,b" leaves exactly a and b, and with no third
                // word the list is left empty.
                case "set-roles":
                    Edit(logic, w[1], u =>
                    {
                        u.Roles.Clear();
                        foreach (var name in List(w, 2)) u.Roles.Add(logic.GetRole(name));
                    });
                    break;
                case "set-groups":
                    // This works like set-roles but on the user's groups.
                    Edit(logic, w[1], u =>
                    {
                        u.Groups.Clear();
                        foreach (var name in List(w, 2)) u.Groups.Add(logic.GetGroup(name));
                    });
                    break;
                case "validate": Console.WriteLine("  password " + (logic.GetUser(w[1]).ValidateUser(w[2]) ? "valid" : "invalid")); break;
                case "reset-password": Console.WriteLine("  new password: " + logic.GetUser(w[1]).ResetPassword()); break;
                case "delete-user": logic.GetUser(w[1]).Delete(); break;
                // The words are add-right, role or group, the owner name, the object type, the
                // object id (* or - for none), then an optional comma list of details written op
                // or op:scope.
                case "add-right":
                    var owner = Owner(logic, w[1], w[2]);
                    // Each detail splits at ':'. When a scope is present it is parsed as
                    // EObjectScope, and otherwise the scope is null. The raw operation text is
                    // always passed too, so names outside EOperation still travel as
                    // UseOperationString with their text.
                    var details = List(w, 5).Select(d => d.Split(':')).Select(d => d.Length > 1
                        ? new RightDetailLogic(Operation(d[0]), (EObjectScope)Enum.Parse(typeof(EObjectScope), d[1]), d[0])
                        : new RightDetailLogic(Operation(d[0]), null, d[0])).ToArray();
                    // The new right is added to the owner's Rights, and the owner's Save stores
                    // it.
                    owner.Rights.Add(logic.CreateRight(owner, w[3], Id(w[4]), details));
                    owner.Save();
                    break;
                case "delete-right": Right(logic, w).Delete(); break;
                case "show-right":
                    var right = Right(logic, w);
                    // A null ObjectId prints as "*", the same form the command accepts.
                    Console.WriteLine("  " + right.ObjectType + "/" + (right.ObjectId ?? "*") + ": " + string.Join(", ", right.Details.Select(Detail)));
                    break;
                case "groups-for": Console.WriteLine("  groups: " + string.Join(", ", logic.GetGroupsByObject(w[1], Id(w[2])))); break;
                case "delete-rights-for":
                    // With an object id, only that object's rights are deleted; without one, every
                    // right on the object type is deleted.
                    if (w.Length > 2) logic.DeleteAllRightsForObject(w[1], w[2]); else logic.DeleteAllRightsForObjectType(w[1]);
                    break;
                case "show-user":
                    var user = logic.GetUser(w[1]);
                    // Unlike the other commands, show-user prints "no user" when GetUser returns
                    // null instead of failing.
                    Console.WriteLine(user == null ? "  no user " + w[1] : "  " + user.UserName + " <" + user.Email + "> roles [" + string.Join(", ", user.Roles.Select(r => r.RoleName))
                        + "] groups [" + string.Join(", ", user.Groups.Select(g => g.GroupName)) + "]");
                    break;
                // An unknown command throws, and Admin prints it as refused.
                default: throw new ArgumentException("unknown command " + w[0]);
            }
        }

        private static DataManager Open(string folder)
        {
            // The folder must be set before the DataManager is constructed; that order is the
            // reason this helper exists.
            SetFolder(folder);
            return new DataManager(new UnitOfWorkFactory());
        }

        /// <summary>
        /// The connection strings name |DataDirectory|users.db.
        /// </summary>
        private static void SetFolder(string folder)
        {
            // CreateDirectory makes missing folders and does nothing if the folder already exists.
            Directory.CreateDirectory(folder);
            // The full path is stored, so a relative folder is resolved against the current
            // directory at this moment.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetFullPath(folder));
        }

        /// <summary>
        /// Loads the user by name, applies the change, then saves. The change is not stored unless
        /// Save runs.
        /// </summary>
        private static void Edit(LogicService logic, string userName, Action<UserLogic> edit)
        {
            var user = logic.GetUser(userName);
            edit(user);
            user.Save();
        }

        private static string[] List(string[] w, int index)
        {
            // A missing word gives an empty array, and "a,b" gives two names; "a,,b" would give an
            // empty name between them.
            return w.Length > index ? w[index].Split(',') : new string[0];
        }

        private static string Id(string id)
        {
            // Both "*" and "-" mean no specific object, passed on as null.
            return id == "*" || id == "-" ? null : id;
        }

        private static EOperation Operation(string name)
        {
            EOperation operation;
            // Names that are not EOperation members map to UseOperationString, and the caller
            // keeps the text alongside.
            return Enum.TryParse(name, out operation) ? operation : EOperation.UseOperationString;
        }

        private static IRightsAssignableLogic Owner(LogicService logic, string kind, string name)
        {
            // Any kind other than exactly "role" is treated as a group name.
            return kind == "role" ? (IRightsAssignableLogic)logic.GetRole(name) : logic.GetGroup(name);
        }

        private static RightLogic Right(LogicService logic, string[] w)
        {
            // A right is found by owner kind, owner name, object type and object id, taken from
            // words one to four, the same layout add-right uses.
            return logic.GetRight(Owner(logic, w[1], w[2]), w[3], Id(w[4]));
        }

        private static string Detail(RightDetailLogic detail)
        {
            // Shows the operation string, with ":" and the scope appended only when a scope is
            // set.
            return detail.OperationString + (detail.ObjectScope.HasValue ? ":" + detail.ObjectScope : "");
        }

        private static string Rights(IRightsAssignableLogic owner)
        {
            // Each right starts with a newline and an indent so it prints under the owner's line;
            // an owner with no rights adds nothing.
            return string.Concat(owner.Rights.Select(r => "\n  right " + r.ObjectType + "/" + (r.ObjectId ?? "*") + ": " + string.Join(", ", r.Details.Select(Detail))));
        }
    }
}
