using System;
using System.Data.Objects;
using System.IO;
using Authentication.Data.DomainObjects;

namespace Authentication.Data.Entities
{
    /// <summary>
    /// Object context of the user store, over the connection string "AuthenticationEntities". Its
    /// model (AuthenticationModel.csdl/.ssdl/.msl) and table script (AuthenticationSchema.sql) are
    /// embedded in this assembly; the script runs with each new context, so a fresh database gets
    /// its tables.
    /// </summary>
    public class AuthenticationEntities : ObjectContext
    {
        private static readonly string Schema;

        private ObjectSet<User> _users;
        private ObjectSet<Group> _groups;

        static AuthenticationEntities()
        {
            var assembly = typeof(AuthenticationEntities).Assembly;
            // Mono's System.Data.Entity lacks the XML schemas (System.Data.Resources.*.xsd) that
            // the model is validated against; this assembly embeds them under the same names.
            AppDomain.CurrentDomain.ResourceResolve += (sender, args) =>
                assembly.GetManifestResourceInfo(args.Name) != null ? assembly : null;
            using (var reader = new StreamReader(assembly.GetManifestResourceStream("AuthenticationSchema.sql")))
            {
                Schema = reader.ReadToEnd();
            }
        }

        public AuthenticationEntities()
            : base("name=AuthenticationEntities", "AuthenticationEntities")
        {
            ContextOptions.LazyLoadingEnabled = false;
            ExecuteStoreCommand(Schema);
        }

        public ObjectSet<User> aspnet_Users
        {
            get { return _users ?? (_users = CreateObjectSet<User>("aspnet_Users")); }
        }

        public ObjectSet<Group> Groups
        {
            get { return _groups ?? (_groups = CreateObjectSet<Group>("Groups")); }
        }
    }
}
