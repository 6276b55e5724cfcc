/*
 * Console commands that call a running user-management server through UserManagementClient,
 * AuthenticationServiceClient and ProfileManagementServiceClient, using endpoint names from
 * configuration. Each command builds its clients, then runs its server calls through Report, which
 * prints either a result or the name and message of a WCF fault. Admin runs a line-based script
 * against one client and keeps a bearer token across lines. Auth chains sign-in, session queries
 * and logout, and Profile reads and writes profile keys through a UnitOfWork. Details, List and
 * Parse turn script words into role lists, right details and enum values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Advise.Authentication;
using Advise.Authentication.Proxies;
using Advise.User.Common;
using ProfileManagement.Common;
using UserManagement.Common;

namespace Security.Examples
{
    /// <summary>
    /// Clients of the started user-management server (programs/UserManagementServer): 013's
    /// UserManagementClient and 032's ProfileManagementServiceClient on the endpoints of App.config.
    /// </summary>
    public static class UserServerExamples
    {
        /// <summary>
        /// um-provision: 013's start-up provisioning (sign-in, roles, internal accounts), then its
        /// ...Internal calls: the roles and the users with their roles.
        /// </summary>
        public static int Provision(string[] args)
        {
            // The first call runs on a task, so the command waits at most 60 seconds. A timeout
            // only stops the waiting, not the call itself. If the call faults, Wait throws
            // AggregateException instead of returning false.
            var client = NewClient();
            var roles = Task.Run(() => client.GetAllRolesInternal());
            if (!roles.Wait(TimeSpan.FromSeconds(60)))
            {
                Console.WriteLine("provisioning did not finish (is the server running?)");
                return 1;
            }
            // Result is read only after Wait has returned true, so this line does not block.
            Console.WriteLine("roles: " + string.Join(", ", roles.Result));
            foreach (var user in client.GetUsersInternal())
            {
                Console.WriteLine("user " + user.Username + ": " + string.Join(", ", user.Roles));
            }
            client.Close();
            return 0;
        }

        /// <summary>
        /// um-admin &lt;script&gt;: runs the administration commands of the script through 013's
        /// UserManagementClient, one per line (see samples/userserver-admin.txt; "..." keeps spaces in
        /// an argument), and prints each result or fault.
        /// </summary>
        public static int Admin(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: um-admin <script>");
                return 1;
            }
            var client = NewClient();
            string token = null;
            // Each line is trimmed, and blank lines and lines starting with # are skipped before
            // tokenizing.
            foreach (var line in File.ReadAllLines(args[0]).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                Console.WriteLine("> " + line);
                // Words are either a double-quoted run or a run of non-spaces, with the quotes
                // trimmed. For example, create-role "Night shift" gives ["create-role", "Night
                // shift"].
                var w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray();
                // Report catches only FaultException. A line with too few words throws
                // IndexOutOfRangeException, and a bad enum name throws ArgumentException, and
                // either one ends the whole script.
                Report(() =>
                {
                    switch (w[0])
                    {
                        // token is captured by the lambda, so a login on one line supplies the
                        // token for the role and user calls on later lines.
                        case "login": token = client.Authenticate(w[1], w[2]); return "signed in";
                        // A "-" word clears the token, so the calls that follow send null.
                        case "token": token = w[1] == "-" ? null : w[1]; return "token set";
                        // w[3] is the password. The optional fifth word is a comma-separated role
                        // list, and it is empty when absent.
                        case "create-user": client.CreateUser(new User { Username = w[1], Email = w[2], Roles = List(w, 4) }, w[3], token); return "created";
                        case "create-form-user": client.CreateFormAuthentifiedUser(new User { Username = w[1], Email = w[2], Roles = List(w, 4) }, w[3], token); return "created";
                        // Fetches the user and replaces all of its roles with the third word's
                        // list. Omitting the list leaves the user with no roles.
                        case "update-user":
                            var user = client.GetUserByUsername(w[1], token);
                            user.Roles = List(w, 2);
                            client.UpdateUser(user, token);
                            return "updated";
                        case "password": client.ChangePassword(w[1], w[2]); return "changed";
                        case "delete-user": client.DeleteUser(w[1]); return "deleted";
                        case "users": return string.Join("; ", client.GetUsers(token).Select(u => u.Username + " <" + u.Email + "> [" + string.Join(",", u.Roles) + "]"));
                        case "user-by-email": return Show(client.GetUserByEmail(w[1]));
                        case "create-role": client.CreateRole(w[1], token); return "created";
                        case "rename-role": client.RenameRole(w[1], w[2], token); return "renamed";
                        case "delete-role": client.DeleteRole(w[1], token); return "deleted";
                        case "roles": return string.Join(", ", client.GetAllRoles(token));
                        case "right-type": client.AddOrUpdateRoleRightOnObjectType(w[1], w[2], Details(w[3]), token); return "set";
                        // Each operation name must be an EOperation member, and Enum.Parse here is
                        // case-sensitive.
                        case "right-object": client.AddOrUpdateRoleRightOnObject(w[1], w[2], w[3], List(w, 4).Select(Parse<EOperation>).ToArray()); return "set";
                        case "right-complex":
                            // A word that exactly names an EOperation member becomes that
                            // operation. Any other word becomes UseOperationString carrying the
                            // raw text.
                            client.AddOrUpdateRoleRightOnObjectComplex(w[1], w[2], w[3], List(w, 4).Select(o => Enum.IsDefined(typeof(EOperation), o)
                                ? new ComplexOperation { Operation = Parse<EOperation>(o) }
                                : new ComplexOperation { Operation = EOperation.UseOperationString, OperationString = o }).ToArray());
                            return "set";
                        // Each right prints as type, then the object id when set, then operations,
                        // each with ":scope" when set.
                        case "rights": return string.Join("; ", client.GetRoleRights(w[1], token).Select(r => r.ObjectType + (r.ObjectId == null ? "" : " " + r.ObjectId) + ": " + string.Join(",", r.Details.Select(d => d.Operation + (d.ObjectScope == null ? "" : ":" + d.ObjectScope)))));
                        // The fourth word is optional and is passed as null when absent.
                        case "delete-right": client.DeleteRoleRight(w[1], w[2], w.Length > 3 ? w[3] : null); return "deleted";
                        case "delete-rights": client.DeleteAllRoleRights(w[1]); return "deleted";
                        case "init-rights":
                            // Each word after the role is "Type=Details", for example
                            // Clip=Read:AllObjects,Update. A word without "=" has no p[1] and
                            // throws.
                            client.InitializeRights(w[1], w.Skip(2).Select(p => p.Split('=')).Select(p => new KeyValuePair<string, RightDetail[]>(p[0], Details(p[1]))).ToList());
                            return "initialized";
                        // w[2] always travels as OperationString, and it also sets Operation when
                        // it names an EOperation member. A "-" object id is sent as null.
                        case "cani": return string.Join(",", client.CanI(new[] { new CanIDetail { Username = w[1], Operation = Enum.IsDefined(typeof(EOperation), w[2]) ? Parse<EOperation>(w[2]) : EOperation.UseOperationString, OperationString = w[2], ObjectType = w[3], ObjectId = w[4] == "-" ? null : w[4], Owner = w[5] } }));
                        case "create-group": client.CreateGroup(w[1]); return "created";
                        case "rename-group": client.RenameGroup(w[1], w[2]); return "renamed";
                        case "delete-group": client.DeleteGroup(w[1]); return "deleted";
                        case "groups": return string.Join(", ", client.GetAllGroups());
                        case "associate": client.AddGroupObjectAssociation(w[1], w[2], w[3]); return "associated";
                        case "dissociate": client.DeleteGroupObjectAssociation(w[1], w[2], w[3]); return "dissociated";
                        case "associated": return string.Join(", ", client.GetGroupsAssociatedToObject(w[1], w[2]));
                        case "delete-object": client.DeleteAllRightsForObject(w[1], w[2]); return "rights deleted";
                        case "delete-object-type": client.DeleteAllRightsForObjectType(w[1]); return "rights deleted";
                        // An unrecognized first word prints "unknown command", and the script
                        // continues.
                        default: return "unknown command";
                    }
                });
            }
            client.Close();
            return 0;
        }

        /// <summary>
        /// um-auth &lt;user|e-mail&gt; &lt;password&gt;: signs in through 013's pass-through (by
        /// e-mail when the name has an @), shows the session and the user, logs out and shows that
        /// the token is gone; NTLM sign-in is refused here.
        /// </summary>
        public static int Auth(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: um-auth <user|e-mail> <password>");
                return 1;
            }
            var client = NewClient();
            string token = null;
            // token is assigned inside the lambda, so it stays null when sign-in faults, and the
            // session steps below are skipped. A name containing "@" signs in by e-mail.
            Report(() => "token " + (token = args[0].Contains("@") ? client.AuthenticateWithEmail(args[0], args[1]) : client.Authenticate(args[0], args[1])));
            if (token != null)
            {
                Report(() => "remaining session time: " + client.GetRemainingSessionTime() + " s");
                Report(() => "authentication mode: " + client.GetAuthenticationMode());
                Report(() => "user of the token: " + Show(client.GetUserByToken(token)));
                Report(() =>
                {
                    client.Logout(token);
                    return "logged out";
                });
                // The same token is looked up again after logout. Whatever the server answers, a
                // user, null or a fault, is printed.
                Report(() => "user of the token: " + Show(client.GetUserByToken(token)));
            }
            // Runs whether or not the earlier sign-in succeeded.
            Report(() => "NTLM sign-in: " + client.AuthenticateWithNtlmCredentials());
            client.Close();
            return 0;
        }

        /// <summary>
        /// um-profile &lt;user&gt; &lt;password&gt; set|get|delete &lt;key&gt; [value]: the signed-in
        /// user's profile through 032's ProfileManagementServiceClient.
        /// um-profile --for &lt;user&gt; set|get|delete &lt;key&gt; [value]: a named user's profile.
        /// </summary>
        public static int Profile(string[] args)
        {
            // Both forms put the operation at args[2], the key at args[3] and the value at
            // args[4]. The "set" operation reads args[4], so it throws when no value is given.
            if (args.Length < 4)
            {
                Console.WriteLine("usage: um-profile <user> <password> set|get|delete <key> [value] | um-profile --for <user> set|get|delete <key> [value]");
                return 1;
            }
            var named = args[0] == "--for" ? args[1] : null;
            string token = null;
            if (named == null)
            {
                // Signs in with a separate client that is disposed right after. A fault ends the
                // command with exit code 1.
                using (var authentication = new AuthenticationServiceClient("authenticationServiceEndpoint"))
                {
                    if (!Report(() => "signed in as " + args[0] + ": " + (token = authentication.Authenticate(args[0], args[1]))))
                    {
                        return 1;
                    }
                }
            }
            // In the --for form the token is still null when it is handed to the UnitOfWork.
            using (var unitOfWork = new UnitOfWork<ProfileManagementServiceClient, IProfileManagementService>(token, "profileManagementServiceEndpoint"))
            {
                var key = args[3];
                Report(() =>
                {
                    string result = null;
                    unitOfWork.ExecuteOnServer(p =>
                    {
                        // Any operation word other than "set" or "get" deletes the key. For
                        // example, "remove" deletes it.
                        switch (args[2])
                        {
                            case "set":
                                if (named == null) p.SaveProfile(key, args[4]); else p.SaveProfileForUser(named, key, args[4]);
                                result = "saved " + key + " = " + args[4];
                                break;
                            case "get":
                                result = key + " = " + (named == null ? p.GetProfile(key) : p.GetProfileForUser(named, key));
                                break;
                            default:
                                if (named == null) p.DeleteProfile(key); else p.DeleteProfileForUser(named, key);
                                result = "deleted " + key;
                                break;
                        }
                    });
                    // result is filled inside the ExecuteOnServer callback, so its value is read
                    // only after that call returns.
                    return result;
                });
            }
            return 0;
        }

        /// <summary>
        /// Both inner clients take their endpoint names from configuration, the same names Profile
        /// uses.
        /// </summary>
        private static UserManagementClient NewClient()
        {
            return new UserManagementClient(new AuthenticationServiceClient("authenticationServiceEndpoint"), new ProfileManagementServiceClient("profileManagementServiceEndpoint"));
        }

        /// <summary>
        /// Prints the call's result, or the fault it answered; false on a fault.
        /// </summary>
        private static bool Report(Func<string> call)
        {
            try
            {
                Console.WriteLine("  " + call());
                return true;
            }
            catch (FaultException e)
            {
                // For FaultException<T> the detail type's name is printed. A plain FaultException
                // prints "FaultException". Non-fault exceptions propagate to the caller.
                var type = e.GetType().IsGenericType ? e.GetType().GetGenericArguments()[0].Name : "FaultException";
                Console.WriteLine("  fault " + type + ": " + e.Message);
                return false;
            }
        }

        private static string Show(User user)
        {
            // A null user prints "(none)", so the lookups after logout can show that nothing was
            // found.
            return user == null ? "(none)" : user.Username + " <" + user.Email + "> roles [" + string.Join(",", user.Roles) + "] groups [" + string.Join(",", user.Groups) + "]";
        }

        /// <summary>
        /// "Read:AllObjects,Update" → Read limited to all objects, Update without scope.
        /// </summary>
        private static RightDetail[] Details(string text)
        {
            // Splits on "," and then on ":". For example, "Read:AllObjects,Update" gives two
            // details, the second with a null scope. Unknown names throw from Parse.
            return text.Split(',').Select(d => d.Split(':')).Select(d => new RightDetail
            {
                Operation = Parse<EOperation>(d[0]),
                ObjectScope = d.Length > 1 ? Parse<EObjectScope>(d[1]) : (EObjectScope?)null
            }).ToArray();
        }

        /// <summary>
        /// Returns an empty array when word index is past the end, which callers use to mean no
        /// roles or operations.
        /// </summary>
        private static string[] List(string[] w, int index)
        {
            return w.Length > index ? w[index].Split(',') : new string[0];
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here. It throws ArgumentException for names that are not
        /// members, and it also accepts numeric strings.
        /// </summary>
        private static T Parse<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }
    }
}
