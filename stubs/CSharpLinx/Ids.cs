// Stand-in for CSharpLinx, the video servers' own access library (missing): clip ids and errors.
using System;
using System.Xml.Linq;

namespace CSharpLinx
{
    /// <summary>
    /// A clip id: LSM (number and camera), UMID or variable id.
    /// </summary>
    public abstract class ID
    {
        private readonly string _text;

        protected ID(string text)
        {
            _text = text;
        }

        internal static ID Parse(XElement clip)
        {
            var lsm = (string)clip.Attribute("lsm");
            if (lsm != null)
            {
                return new LsmId(uint.Parse(lsm.Substring(0, lsm.Length - 1)), lsm[lsm.Length - 1]);
            }
            return clip.Attribute("umid") != null ? (ID)new UmId((string)clip.Attribute("umid")) : new VarId((string)clip.Attribute("varId"));
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && string.Equals(_text, obj.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return _text.ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public class LsmId : ID
    {
        public LsmId(uint number, char camera) : base(number.ToString("000") + camera)
        {
        }
    }

    public class UmId : ID
    {
        public UmId(string umid) : base(umid)
        {
        }
    }

    public class VarId : ID
    {
        public VarId(string varId) : base(varId)
        {
        }
    }

    /// <summary>
    /// A request the server refused (Code: the server's NACK code) or could not carry out.
    /// </summary>
    public class LinxException : Exception
    {
        internal const int IdNotFound = 1;
        internal const int CommandWhileBusy = 11;
        internal const int NoAnswer = 16;

        public LinxException(int code, string error, string methodName) : base(methodName + ": " + error)
        {
            Code = code;
            Error = error;
            MethodName = methodName;
        }

        public int Code { get; private set; }
        public string Error { get; private set; }
        public string MethodName { get; private set; }
    }

    public class CannotFindServerException : Exception
    {
    }
}
