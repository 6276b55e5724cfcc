// Stand-in for: System.Web.Profile.SqlProfileProvider (ASP.NET profiles on SQL Server). Each
// profile property of a user is one row of aspnet_Profile in the SQLite user store, holding the
// property's serialized value.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Web.Profile;

namespace Stubs.Servers.UserStore
{
    public class SqliteProfileProvider : ProfileProvider
    {
        private string _connectionStringName;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _connectionStringName = config["connectionStringName"];
            // ApplicationName is never used in a query, so profiles are shared by all
            // applications, unlike SqlProfileProvider.
            ApplicationName = config["applicationName"] ?? "/";
        }

        public override string ApplicationName { get; set; }

        /// <summary>
        /// A property without a stored row reads as null (Mono would otherwise try to build the
        /// default value of a string[] and fail).
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            var values = new SettingsPropertyValueCollection();
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                foreach (SettingsProperty property in collection)
                {
                    if (property.SerializeAs == SettingsSerializeAs.ProviderSpecific)
                    {
                        property.SerializeAs = SettingsSerializeAs.Xml;
                    }
                    var value = new SettingsPropertyValue(property);
                    var stored = UserStoreDatabase.Scalar(connection, "SELECT PropertyValue FROM aspnet_Profile WHERE UserName = @p0 AND PropertyName = @p1",
                        (string)context["UserName"], property.Name) as string;
                    if (stored != null)
                    {
                        value.SerializedValue = stored;
                    }
                    else
                    {
                        value.PropertyValue = null;
                    }
                    value.IsDirty = false;
                    values.Add(value);
                }
            }
            return values;
        }

        /// <summary>
        /// Only dirty values are written and a null value deletes its row; no update or activity
        /// date is recorded, which SqlProfileProvider does.
        /// </summary>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            using (var connection = UserStoreDatabase.Open(_connectionStringName))
            {
                foreach (SettingsPropertyValue value in collection)
                {
                    if (!value.IsDirty)
                    {
                        continue;
                    }
                    if (value.PropertyValue == null)
                    {
                        UserStoreDatabase.Execute(connection, "DELETE FROM aspnet_Profile WHERE UserName = @p0 AND PropertyName = @p1", (string)context["UserName"], value.Name);
                    }
                    else
                    {
                        UserStoreDatabase.Execute(connection, "INSERT OR REPLACE INTO aspnet_Profile (UserName, PropertyName, PropertyValue) VALUES (@p0, @p1, @p2)",
                            (string)context["UserName"], value.Name, value.SerializedValue);
                    }
                }
            }
        }

        /// <summary>
        /// The remaining profile operations throw NotSupportedException here, while
        /// SqlProfileProvider implements them.
        /// </summary>
        public override int DeleteInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) { throw new NotSupportedException(); }

        public override int DeleteProfiles(ProfileInfoCollection profiles) { throw new NotSupportedException(); }

        public override int DeleteProfiles(string[] usernames) { throw new NotSupportedException(); }

        public override ProfileInfoCollection FindInactiveProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        public override ProfileInfoCollection FindProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        public override ProfileInfoCollection GetAllInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        public override ProfileInfoCollection GetAllProfiles(ProfileAuthenticationOption authenticationOption, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }

        public override int GetNumberOfInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) { throw new NotSupportedException(); }
    }
}
