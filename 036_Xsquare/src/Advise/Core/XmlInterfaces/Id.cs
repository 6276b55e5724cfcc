using Advise.Core.Logic.Services;

namespace Advise.Core.XmlInterfaces
{
    /// <summary>
    /// The id of a clip on a video server and the kind of id it is. Two ids are equal when both
    /// value and kind are.
    /// </summary>
    public class Id
    {
        public Id(string value, EIdType idType)
        {
            Value = value;
            IdType = idType;
        }

        public string Value { get; private set; }

        public EIdType IdType { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as Id;
            return other != null && other.Value == Value && other.IdType == IdType;
        }

        public override int GetHashCode()
        {
            return (Value ?? string.Empty).GetHashCode() ^ IdType.GetHashCode();
        }

        public override string ToString()
        {
            return Value + " (" + IdType + ")";
        }
    }
}
