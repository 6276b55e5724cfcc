/*
 * Contract to resolve a destination-file pattern and to test strings for a match.
 */
namespace Advise.Core.XmlInterfaces
{
    public interface IDestFileFormatter
    {
        string Resolve( string pattern );

        bool IsMatch( string input );
    }
}
