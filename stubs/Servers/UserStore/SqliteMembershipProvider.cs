// Stand-in for: System.Web.Security.SqlMembershipProvider (ASP.NET membership on SQL Server).
// Accounts live in aspnet_Users/aspnet_Membership of the SQLite user store; passwords are kept
// as salted SHA-256 hashes. Accounts are never locked out, and e-mails need not be unique.
using System;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;
using Mono.Data.Sqlite;

namespace Stubs.Servers.UserStore
{
    public class SqliteMembershipProvider : MembershipProvider
    {
        private string _connectionStringName;
        private int _minRequiredPasswordLength;
        private int _minRequiredNonAlphanumericCharacters;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _connectionStringName = config["connectionStringName"];
            _minRequiredPasswordLength = int.Parse(config["minRequiredPasswordLength"] ?? "7");
            _minRequiredNonAlphanumericCharacters = int.Parse(config["minRequiredNonalphanumericCharacters"] ?? "1");
            // ApplicationName is kept but never used in a query, so all applications share the
            // same accounts, unlike SqlMembershipProvider, which keeps users apart by application.
            ApplicationName = config["applicationName"] ?? "/";
        }

        public override string ApplicationName { get; set; }

        /// <summary>
        /// These five settings are fixed and ignore the config; SqlMembershipProvider reads them
        /// from it, and by default requires a question and answer and a unique e-mail, which this
        /// stub never does.
        /// </summary>
        public override bool EnablePasswordReset { get { return true; } }

        public override bool EnablePasswordRetrieval { get { return false; } }

        public override bool RequiresQuestionAndAnswer { get { return false; } }

        public override bool RequiresUniqueEmail { get { return false; } }

        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Hashed; } }

        public override int MinRequiredPasswordLength { get { return _minRequiredPasswordLength; } }

        public override int MinRequiredNonAlphanumericCharacters { get { return _minRequiredNonAlphanumericCharacters; } }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            if (!IsValidPassword(password))
            {
                status = MembershipCreateStatus.InvalidPassword;
                return null;
            }
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                if (UserId(connection, username) != null)
                {
                    status = MembershipCreateStatus.DuplicateUserName;
                    return null;
                }
                // A providerUserKey that is not a Guid silently gets a new id, where
                // SqlMembershipProvider fails with InvalidProviderUserKey; isApproved, the
                // question and the answer are not stored.
                var userId = providerUserKey as Guid? ?? Guid.NewGuid();
                var salt = NewSalt();
                var now = DateTime.UtcNow;
                UserStoreDatabase.Execute(connection, "INSERT INTO aspnet_Users (UserId, UserName) VALUES (@p0, @p1)", userId, username);
                UserStoreDatabase.Execute(connection,
                    "INSERT INTO aspnet_Membership (UserId, Email, Password, PasswordSalt, CreateDate, LastLoginDate, LastPasswordChangedDate) VALUES (@p0, @p1, @p2, @p3, @p4, @p4, @p4)",
                    userId, email, Hash(password, salt), salt, now);
            }
            status = MembershipCreateStatus.Success;
            return GetUser(username, false);
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            using (var command = UserStoreDatabase.Command(connection,
                "SELECT u.UserName, u.UserId, m.Email, m.CreateDate, m.LastLoginDate, m.LastPasswordChangedDate FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId WHERE u.UserName = @p0",
                username))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read())
                {
                    return null;
                }
                // Every user reads as approved and not locked out, and userIsOnline updates no
                // activity date, unlike SqlMembershipProvider.
                return new MembershipUser(Name, reader.GetString(0), reader.GetGuid(1), reader.IsDBNull(2) ? null : reader.GetString(2), null, null, true, false,
                    reader.GetDateTime(3), reader.GetDateTime(4), reader.GetDateTime(4), reader.GetDateTime(5), DateTime.MinValue);
            }
        }

        /// <summary>
        /// The name of a user with this e-mail (compared ignoring case), or null.
        /// </summary>
        public override string GetUserNameByEmail(string email)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                return UserStoreDatabase.Scalar(connection,
                    "SELECT u.UserName FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId WHERE m.Email = @p0 COLLATE NOCASE", email) as string;
            }
        }

        public override void UpdateUser(MembershipUser user)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                // Only the e-mail is written; SqlMembershipProvider also saves the comment, the
                // approval and the login and activity dates.
                UserStoreDatabase.Execute(connection, "UPDATE aspnet_Membership SET Email = @p0 WHERE UserId = @p1", user.Email, UserId(connection, user.UserName));
            }
        }

        /// <summary>
        /// A right password also records the login time.
        /// </summary>
        public override bool ValidateUser(string username, string password)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                // Failed attempts are not counted and unapproved users are not refused here,
                // unlike SqlMembershipProvider.
                if (!CheckPassword(connection, username, password))
                {
                    return false;
                }
                UserStoreDatabase.Execute(connection, "UPDATE aspnet_Membership SET LastLoginDate = @p0 WHERE UserId = @p1", DateTime.UtcNow, UserId(connection, username));
                return true;
            }
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            if (!IsValidPassword(newPassword))
            {
                throw new ArgumentException("The new password does not meet the password rules.", "newPassword");
            }
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                if (!CheckPassword(connection, username, oldPassword))
                {
                    return false;
                }
                SetPassword(connection, username, newPassword);
                return true;
            }
        }

        public override string ResetPassword(string username, string answer)
        {
            var password = Membership.GeneratePassword(Math.Max(_minRequiredPasswordLength, 10), _minRequiredNonAlphanumericCharacters);
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                if (UserId(connection, username) == null)
                {
                    throw new ProviderException("The user '" + username + "' does not exist.");
                }
                SetPassword(connection, username, password);
            }
            return password;
        }

        /// <summary>
        /// Accounts are never locked out, so there is nothing to unlock for an existing user.
        /// </summary>
        public override bool UnlockUser(string userName)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                return UserId(connection, userName) != null;
            }
        }

        /// <summary>
        /// Removes the account with its membership, role links and (with related data) its profile.
        /// </summary>
        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                var userId = UserId(connection, username);
                if (userId == null)
                {
                    return false;
                }
                // Role links and the user row are removed even without deleteAllRelatedData, where
                // SqlMembershipProvider then removes only the membership record.
                UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_UsersInRoles WHERE UserId = @p0", userId);
                UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_Membership WHERE UserId = @p0", userId);
                UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_Users WHERE UserId = @p0", userId);
                if (deleteAllRelatedData)
                {
                    UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_Profile WHERE UserName = @p0", username);
                }
                return true;
            }
        }

        internal static Guid? UserId(SqliteConnection connection, string username)
        {
            return UserStoreDatabase.Scalar(connection, "SELECT UserId FROM aspnet_Users WHERE UserName = @p0", username) as Guid?;
        }

        private bool IsValidPassword(string password)
        {
            return password != null && password.Length >= _minRequiredPasswordLength
                && password.Count(c => !char.IsLetterOrDigit(c)) >= _minRequiredNonAlphanumericCharacters;
        }

        private static bool CheckPassword(SqliteConnection connection, string username, string password)
        {
            using (var command = UserStoreDatabase.Command(connection,
                "SELECT m.Password, m.PasswordSalt FROM aspnet_Membership m JOIN aspnet_Users u ON u.UserId = m.UserId WHERE u.UserName = @p0", username))
            using (var reader = command.ExecuteReader())
            {
                return reader.Read() && password != null && reader.GetString(0) == Hash(password, reader.GetString(1));
            }
        }

        private static void SetPassword(SqliteConnection connection, string username, string password)
        {
            var salt = NewSalt();
            UserStoreDatabase.Execute(connection, "UPDATE aspnet_Membership SET Password = @p0, PasswordSalt = @p1, LastPasswordChangedDate = @p2 WHERE UserId = @p3",
                Hash(password, salt), salt, DateTime.UtcNow, UserId(connection, username));
        }

        private static string NewSalt()
        {
            var salt = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            return Convert.ToBase64String(salt);
        }

        private static string Hash(string password, string salt)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Convert.FromBase64String(salt).Concat(Encoding.UTF8.GetBytes(password)).ToArray()));
            }
        }

        /// <summary>
        /// These members throw NotSupportedException here, while SqlMembershipProvider implements
        /// them and answers the three properties below from the config.
        /// </summary>
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }

        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }

        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { throw new NotSupportedException(); }

        public override int MaxInvalidPasswordAttempts { get { throw new NotSupportedException(); } }

        public override int PasswordAttemptWindow { get { throw new NotSupportedException(); } }

        public override string PasswordStrengthRegularExpression { get { throw new NotSupportedException(); } }
    }
}
