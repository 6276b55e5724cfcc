/*
 * Lists ten named values, Main through Parameters, numbered from 0 in declaration order.
 */
namespace Xsquare.UI.ViewModels.Silverlight
{
    public enum CanIReason
    {
        Main,
        Templates,
        Encoders,
        Wrappers,
        Icons,
        Targets,
        ScanFolders,
        XmlScans,
        Labels,
        Parameters
    }
}
