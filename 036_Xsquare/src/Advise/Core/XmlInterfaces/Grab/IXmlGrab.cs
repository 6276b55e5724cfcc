namespace Advise.Core.XmlInterfaces.Grab
{
    /// <summary>
    /// Marks grab jobs, which take the grab defaults of the source election.
    /// </summary>
    public interface IXmlGrab
    {
    }
}
