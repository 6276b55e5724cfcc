using System.Runtime.Serialization;

namespace UserManagement.Common
{
    /// <summary>
    /// An account as the user-management service hands it out and takes it back. Public read/write
    /// members and a parameterless constructor, so that XmlSerializer can carry it too.
    /// </summary>
    [DataContract(Namespace = Namespace)]
    public class User
    {
        /// <summary>
        /// XML namespace of the user-management contract and its data.
        /// </summary>
        public const string Namespace = "http://www.vendor.example/XMLSchema/UserManagement/";

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Names of the roles the user holds.
        /// </summary>
        [DataMember]
        public string[] Roles { get; set; }

        /// <summary>
        /// Names of the groups the user belongs to; null leaves them unchanged on update.
        /// </summary>
        [DataMember]
        public string[] Groups { get; set; }
    }
}
