/*
 * Lists cluster kinds whose implicit values count up from 0, so None (0) is any unset field's
 * default and Default is 15.
 */
namespace Xsquare.Proxy.Model
{
    public enum ClusterType
    {
        None,
        IngestFromTORBETORServer,
        ToTORBETORServer,
        FromTORBETORServer,
        FromFolder,
        ToFolder,
        TransferToAvidWebService,
        TransferToAvidTM,
        TransferToFinalcutPro,
		TransferToXedio,
        TORBETOREdl,
        PlaylistRendering,
        PlaylistExport,
        RemovableDevices,
        Grab,
        Default
    }
}
