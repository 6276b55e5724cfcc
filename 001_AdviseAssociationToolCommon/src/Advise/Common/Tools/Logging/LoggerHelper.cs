namespace Advise.Common.Tools.Logging
{
    /// <summary>
    /// The shared logger of the Advise parts: the same <see cref="Logger"/>, built from the same
    /// "LoggingConfiguration" sections, as <see cref="Advise.AssociationTool.Common.LoggerHelper"/>.
    /// </summary>
    public class LoggerHelper : Advise.AssociationTool.Common.LoggerHelper
    {
    }
}
