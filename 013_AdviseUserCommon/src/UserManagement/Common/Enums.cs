using System.Runtime.Serialization;

namespace UserManagement.Common
{
    /// <summary>
    /// Operation of a right; UseOperationString stands for an operation named by text.
    /// </summary>
    public enum EOperation
    {
        UseOperationString,
        Create,
        Read,
        Update,
        Delete
    }

    /// <summary>
    /// One member of an enumeration of the contract.
    /// </summary>
    [DataContract]
    public class EnumEntry
    {
        /// <summary>
        /// The enumeration's name, e.g. "EOperation".
        /// </summary>
        [DataMember]
        public string Enum { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Value { get; set; }
    }
}
