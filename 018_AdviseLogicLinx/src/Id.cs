/*
 * Turns a text id into the CSharpLinx ID type picked by the id type. LSM text is split by a regex
 * into a number and a camera letter, while UM and Variable text is passed whole to its own ID
 * type.
 */
using Advise.Core.Logic.Services;
using CSharpLinx;

namespace Advise.Logic.Linx
{
    using System.Text.RegularExpressions;

    internal class Id
    {
        public ID linxId;
        private Regex lsmIDRegEx = new Regex("(?<num>[0-9][0-9][0-9])(?<cam>[A-Z])");

        internal Id(string id, EIdType idTye = EIdType.LSM)
        {
            Match m;
            switch(idTye)
            {
                case EIdType.LSM:
                    m = lsmIDRegEx.Match(id);
                    // For example "123B" gives LsmId(123, 'B'). The match may sit anywhere in the
                    // text, and text with no match fails in uint.Parse.
                    linxId = new LsmId(uint.Parse(m.Groups["num"].Value), char.Parse(m.Groups["cam"].Value));
                    break;
                case EIdType.UM:
                    linxId = new UmId(id);
                    break;
                case EIdType.Variable:
                    linxId = new VarId(id);
                    break;
            }
        }

        public ID LinxId { get { return this.linxId; } }
        public static explicit operator ID(Id id)
        {
            return id.linxId;
        }
    }
}
