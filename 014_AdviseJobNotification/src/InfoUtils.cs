/*
 * Parsing helpers that NotificationValue uses for enum and Guid fields. Enum.Parse here is
 * case-sensitive and throws on null or unknown names; GetValue catches and logs those errors.
 */
using System;

namespace Advise.JobNotification
{
    internal class InfoUtils
    {
        public static EState ParseState(string state)
        {
            return (EState)Enum.Parse(typeof(EState), state);
        }

        public static EState? ParseStateNullable(string state)
        {
            if (state == null)
                return null;

            return (EState)Enum.Parse(typeof(EState), state);
        }



        public static ETCType ParseTCType(string type)
        {
            return (ETCType)Enum.Parse(typeof(ETCType), type);
        }

        public static Guid? stringToGuid(string guid)
        {
            // Null or empty text means no Guid. Malformed text throws a generic Exception that
            // names the text and does not carry the original error.
            if (string.IsNullOrEmpty(guid))
                return null;

            try
            {
                return new Guid(guid);
            }
            catch (Exception e)
            {
                throw new Exception("Cannot convert " + guid + " into Guid");
            }
        }
    }
}
