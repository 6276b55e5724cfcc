/*
 * Two filename encoding choices, stored as 0 and 1.
 */
namespace Advise.Configuration.Common
{
   public enum EFilenameEncodingMode
   {
      Local = 0,
      ASCII = 1,
   }
}
