/*
 * Declares P/Invoke bindings to the Linx64 native library. Each static extern forwards its
 * arguments through the default marshaller and returns the native uint unchanged, with no managed
 * code in between. Handles travel as opaque IntPtr values. LINX_IpConnect yields a connection
 * handle, and LINX_OpenPhysicalChannel and LINX_ConnectDspPort derive further handles from it.
 * LINX_OpenLogicalChannel and LINX_OpenPlaylist derive theirs from the channel handle, and each
 * handle is released by its matching Close or Disconnect call. Every declaration matches
 * LinxCsApi64 apart from the library name, so a signature changed here must be changed there too.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LinxCsApi
{
    /// <summary>
    /// Entry points of the 32-bit native Linx library (libLinx32.so, Linx32.dll), which LinxCsApi calls
    /// when IntPtr.Size is 4. The same entry points with the same signatures as LinxCsApi64.
    /// </summary>
    internal static class LinxCsApi32
    {
        /// <summary>
        /// The name has no prefix or extension, so DllImport tries the platform's usual file forms.
        /// No EntryPoint is given anywhere below, so each method name must match an exported symbol
        /// exactly, or the first call to it throws EntryPointNotFoundException.
        /// </summary>
        private const string Library = "Linx32";

        /// <summary>
        /// The version arrives through the ref parameter, separate from the returned uint.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetVersion(ref uint _pVersion_U32);

        /// <summary>
        /// The structure is passed by reference, so the native side reads the caller's fields and
        /// any changes it makes are visible in the same variable after the call returns.
        /// LINX_GetInitializeParam uses the same by-ref shape.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_Initialize(ref LinxCsApi.LINX_INITIALIZE_PARAM _pLinxInitializeParam_X);

        [DllImport(Library)]
        public static extern uint LINX_GetInitializeParam(ref LinxCsApi.LINX_INITIALIZE_PARAM _pLinxInitializeParam_X);

        [DllImport(Library)]
        public static extern uint LINX_Shutdown();

        /// <summary>
        /// No length travels with the byte array, so the native side alone decides how many bytes
        /// it reads. LINX_SetUmid and LINX_SetIdVar pass the size explicitly instead.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetIdUmID(byte[] _pId_U8, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_SetUmid(uint _Size_U32, byte[] _pId_U8, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_SetIdLsm(uint _NumLsm_U32, byte _Camera_U8, uint _NumMachine_U32, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_SetIdVar(uint _Size_U32, byte[] _pId_U8, uint _NumMachine_U32, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_SetMchId(uint _NumMachine_U32, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_SetPlaylistId(uint _NumPlaylist_U32, uint _NumMachine_U32, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_SetPlaylistElementId(uint _Position_U32, ref LinxCsApi.LINX_ID _pId_X);

        /// <summary>
        /// With no CharSet set, the StringBuilder is marshalled as a narrow-character buffer sized
        /// from its Capacity. Set Capacity to at least the count placed in _pNbMaxChar_U32. That
        /// count is passed by ref, so the native side may write a new value into it.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_IdToString(ref LinxCsApi.LINX_ID _pId_X, ref uint _pNbMaxChar_U32, StringBuilder _pString_c);

        [DllImport(Library)]
        public static extern uint LINX_GenerateId(LinxCsApi.LINX_ID_TYPE IdType_E, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_GetIdTime(ref LinxCsApi.LINX_ID _pId_X, ref LinxCsApi.LINX_TIMECODE _pTimecode_X);

        /// <summary>
        /// The four bytes go in argument order, followed by the port. The result is written into
        /// the caller's LINX_IPADDRESS, which the connect, DSP-port and push-clip calls take.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetIpAddress(byte _Ip1_U8, byte _Ip2_U8, byte _Ip3_U8, byte _Ip4_U8, ushort _Port_U16, ref LinxCsApi.LINX_IPADDRESS _pIpAddress_X);

        /// <summary>
        /// This method name is looked up verbatim among the library's exports, so it must not be
        /// renamed.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_IpAdressToString(ref LinxCsApi.LINX_IPADDRESS _pIpAddress_X, ref uint _pNbMaxChar_U32, StringBuilder _pString_c);

        /// <summary>
        /// Every timecode component goes in as a separate scalar, with the year as a ushort and the
        /// user argument as a full 64-bit value. Only the resulting LINX_TIMECODE comes back,
        /// through the ref parameter.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetTimecode(LinxCsApi.LINX_TIMECODE_STANDARD _TimecodeStandard_E, LinxCsApi.LINX_TIMECODE_TYPE _TimecodeType_E, byte _Day_U8, byte _Month_U8, ushort _Year_U16, byte _Hour_U8, byte _Minute_U8, byte _Second_U8, byte _Frame_U8, byte _Parity_U8, ulong _UserArg_U64, ref LinxCsApi.LINX_TIMECODE _pTimecode_X);

        [DllImport(Library)]
        public static extern uint LINX_SetTimecodeUserArg(ref LinxCsApi.LINX_TIMECODE _pTimecode_X, ulong _UserArg_U64);

        /// <summary>
        /// The 64-bit user value is read out of the timecode into the ref ulong.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetTimecodeUserArg(ref LinxCsApi.LINX_TIMECODE _pTimecode_X, ref ulong _pUserArg_U64);

        /// <summary>
        /// By default each of the three bool flags is marshalled as a 4-byte BOOL, so the native
        /// side sees zero or nonzero ints rather than single bytes.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_TimecodeToString(ref LinxCsApi.LINX_TIMECODE _pTimecodeIn_X, bool _ShowDate_B, bool _ShowStandard_B, bool _ShowUserArgInfo_B, ref uint _pNbMaxChar_U32, StringBuilder _pString_c);

        /// <summary>
        /// All three timecodes are passed by ref, so the native code receives pointers even for the
        /// input and the argument. The result is written into _pTimecodeOut_X.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_TimecodeOperation(ref LinxCsApi.LINX_TIMECODE _pTimecodeIn_X, LinxCsApi.LINX_TIMECODE_OPERATION _TimecodeOperation_E, ref LinxCsApi.LINX_TIMECODE _pTimecodeArg_X, ref LinxCsApi.LINX_TIMECODE _pTimecodeOut_X);

        /// <summary>
        /// One entry point serves both directions, chosen by _SetValue_B. Because the value is
        /// passed by ref, it carries the value in for a set and receives it for a get. The
        /// StringBuilder and its count follow the buffer rule given at LINX_IdToString.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_AccessTableLongIntegerParam(IntPtr _pChannelConnectionId, bool _SetValue_B, LinxCsApi.LINX_PARAMTABLEID _ParamTableId_E, LinxCsApi.LINX_PARAMID _ParamId_E, ref ulong _pValue_U64, ref uint _pNbMaxChar_U32, StringBuilder _pToString_c);

        [DllImport(Library)]
        public static extern uint LINX_AccessTableIntegerParam(IntPtr _pChannelConnectionId, bool _SetValue_B, LinxCsApi.LINX_PARAMTABLEID _ParamTableId_E, LinxCsApi.LINX_PARAMID _ParamId_E, ref uint _pValue_U32, ref uint _pNbMaxChar_U32, StringBuilder _pToString_c);

        /// <summary>
        /// The value buffer here uses the default narrow marshalling.
        /// LINX_AccessTableStringParamUni marks the same slot LPWStr, while _pToString_c stays
        /// narrow in both, so the two buffers in one call can differ in width.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_AccessTableStringParam(IntPtr _pChannelConnectionId, bool _SetValue_B, LinxCsApi.LINX_PARAMTABLEID _ParamTableId_E, LinxCsApi.LINX_PARAMID _ParamId_E, ref uint _pWideCharFlag_U32, StringBuilder _pValue_c, ref uint _pNbMaxChar_U32, StringBuilder _pToString_c);

        /// <summary>
        /// Only _pValue_c travels as UTF-16 here, so its Capacity counts UTF-16 code units, not
        /// bytes.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_AccessTableStringParamUni(IntPtr _pChannelConnectionId, bool _SetValue_B, LinxCsApi.LINX_PARAMTABLEID _ParamTableId_E, LinxCsApi.LINX_PARAMID _ParamId_E, ref uint _pWideCharFlag_U32, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder _pValue_c, ref uint _pNbMaxChar_U32, StringBuilder _pToString_c);

        [DllImport(Library)]
        public static extern uint LINX_AccessTableTimecodeParam(IntPtr _pChannelConnectionId, bool _SetValue_B, LinxCsApi.LINX_PARAMTABLEID _ParamTableId_E, LinxCsApi.LINX_PARAMID _ParamId_E, ref LinxCsApi.LINX_TIMECODE _pValue_X, ref uint _pNbMaxChar_U32, StringBuilder _pToString_c);

        /// <summary>
        /// Like the string accessors, this one carries a wide-character flag by ref next to the
        /// LINX_ID value.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_AccessTableIdParam(IntPtr _pChannelConnectionId, bool _SetValue_B, LinxCsApi.LINX_PARAMTABLEID _ParamTableId_E, LinxCsApi.LINX_PARAMID _ParamId_E, ref uint _pWideCharFlag_U32, ref LinxCsApi.LINX_ID _pValue_X, ref uint _pNbMaxChar_U32, StringBuilder _pToString_c);

        [DllImport(Library)]
        public static extern uint LINX_AccessTableIpAddressParam(IntPtr _pChannelConnectionId, bool _SetValue_B, LinxCsApi.LINX_PARAMTABLEID _ParamTableId_E, LinxCsApi.LINX_PARAMID _ParamId_E, ref LinxCsApi.LINX_IPADDRESS _pValue_X, ref uint _pNbMaxChar_U32, StringBuilder _pToString_c);

        /// <summary>
        /// A lookup on the event id alone, with no handle. The family is written into the ref enum.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetEventFamFromEvent(LinxCsApi.LINX_EVENTID _EventId_E, ref LinxCsApi.LINX_EVENT_FAMILY _pEventFamily_E);

        /// <summary>
        /// _NbSpipPorts_U32 is the element count of the rights array, which has no [Out] and so
        /// serves as input. The config array has [In][Out], so native writes are copied back even
        /// if its element type is not blittable. _pNbChannels_U32 is passed by ref beside it.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_ConvertPlRecRightsToChInfo(uint _NbSpipPorts_U32, LinxCsApi.LINX_SERVERPLAYRECRIGHT[] _pPlayRecRights_X, ref uint _pNbChannels_U32, [In][Out] LinxCsApi.LINX_CHANNELS_CONFIG[] _pChannelsConfig_X);

        /// <summary>
        /// The event is passed by ref as input, and the play information lands in the second
        /// struct. The Rec and Ltc variants below follow the same pattern.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetInfoPlayFromEvent(ref LinxCsApi.LINX_EVENT _pEvent_X, ref LinxCsApi.LINX_INFOPLAY _pInfoPlay_X);

        [DllImport(Library)]
        public static extern uint LINX_GetInfoRecFromEvent(ref LinxCsApi.LINX_EVENT _pEvent_X, ref LinxCsApi.LINX_INFOREC _pInfoRec_X);

        [DllImport(Library)]
        public static extern uint LINX_GetInfoLtcFromEvent(ref LinxCsApi.LINX_EVENT _pEvent_X, ref LinxCsApi.LINX_INFOLTC _pInfoLtc_X);

        /// <summary>
        /// The array has [In][Out], so entries written natively reach the managed array even for a
        /// non-blittable element type. The port count beside it is passed by ref.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetPlayRecRightsFromEvent(ref LinxCsApi.LINX_EVENT _pEvent_X, ref uint _pNbPhysicalPorts_U32, [In][Out] LinxCsApi.LINX_SERVERPLAYRECRIGHT[] _pPlayRecRights_X);

        /// <summary>
        /// The native side writes an opaque handle into the ref IntPtr. That value is the
        /// _pConnectionId later passed to LINX_MakeCommandTransaction, LINX_ConnectDspPort,
        /// LINX_GetServerParameters, LINX_OpenPhysicalChannel and LINX_IpDisconnect.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_IpConnect(ref LinxCsApi.LINX_IPADDRESS _pTargetIp_X, ref IntPtr _ppConnectionId);

        /// <summary>
        /// The handle is passed by value, so this call cannot clear the caller's variable;
        /// resetting it to IntPtr.Zero afterwards is up to the caller.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_IpDisconnect(IntPtr _pConnectionId);

        /// <summary>
        /// _NbArg_U32 tells how many entries of _pArg_U32 are passed. The payload size is passed by
        /// ref beside a byte array, which is blittable and pinned, so native writes land in it
        /// directly. Keep the array at least as long as the size passed in.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_MakeCommandTransaction(IntPtr _pConnectionId, uint _TimeOut_U32, LinxCsApi.LINX_CMDID _Cmd_E, uint _NbArg_U32, uint[] _pArg_U32, ref uint _pPayloadSize_U32, byte[] _pPayload_U8);

        /// <summary>
        /// Takes the connection handle and yields a separate SPIP handle, which the read, write,
        /// purge and disconnect calls and LINX_MakeSpipTransaction take.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_ConnectDspPort(IntPtr _pConnectionId, ref LinxCsApi.LINX_IPADDRESS _pTargetIp_X, LinxCsApi.LINX_SPIPPORT _DspId_E, LinxCsApi.LINX_SPIPPROTOCOL _SpipProtocol_E, ref IntPtr _ppSpipConnectionId);

        /// <summary>
        /// The count is passed by ref, so the native side can report a count other than the one
        /// requested. Read it back rather than assuming the whole buffer was filled.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_ReadDspPort(IntPtr _pSpipConnectionId, ref uint _pNbToRead_U32, byte[] _pBuffer_U8);

        [DllImport(Library)]
        public static extern uint LINX_WriteDspPort(IntPtr _pSpipConnectionId, uint _NbToWrite_U32, byte[] _pBuffer_U8);

        [DllImport(Library)]
        public static extern uint LINX_PurgeDspPort(IntPtr _pSpipConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_DisconnectDspPort(IntPtr _pSpipConnectionId);

        /// <summary>
        /// A raw IntPtr is passed instead of an array, so the marshaller copies nothing. The caller
        /// supplies native memory for the list (for example from Marshal.AllocHGlobal), reads
        /// entries out with Marshal.PtrToStructure and frees the memory afterwards, with
        /// _pNbValidConfig_U32 passed by ref alongside.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetListOfConfig(IntPtr _pChannelConnectionId, ref uint _pNbValidConfig_U32, IntPtr _pListOfConfig_X);

        [DllImport(Library)]
        public static extern uint LINX_GetCurrentConfig(IntPtr _pChannelConnectionId, ref uint _pCurrentConfigIndex_U32);

        [DllImport(Library)]
        public static extern uint LINX_DefineDefaultConfig(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_SERVERCONFIGINFO _pConfig_X);

        [DllImport(Library)]
        public static extern uint LINX_ApplyDefaultConfig(IntPtr _pChannelConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_GetCurrentConfigEx(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_SERVERCONFIGINFOEX _pConfig_X);

        /// <summary>
        /// Uses the same raw-pointer arrangement as LINX_GetListOfConfig. It takes no handle, so it
        /// can be called before any connection exists.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_DiscoverServer(ref uint _pNbXtDetected_U32, IntPtr _pListOfXt_X);

        /// <summary>
        /// The handle is passed by value, so the native side receives the handle itself rather than
        /// the address of a variable.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_KeepAlive(IntPtr _ppConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_GetServerParameters(IntPtr _pConnectionId, ref LinxCsApi.LINX_SERVERPARAM _pXtServerParam_X);

        /// <summary>
        /// The callback becomes a native function pointer that stays valid only while the managed
        /// delegate is reachable. Keep a reference to it for as long as the channel may send
        /// notifications, at least until LINX_ClosePhysicalChannel returns. _pNotifyUserArg is
        /// passed as-is, and the resulting channel handle feeds the clip, database, logical-channel
        /// and playlist calls.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_OpenPhysicalChannel(IntPtr _pConnectionId, LinxCsApi.LINX_PHYSICAL_CHANNEL _Channel_E, ref LinxCsApi.LINX_SPIPPORT _pDspId_E, LinxCsApi.LINX_EVENT_CALLBACK _pNotifyCallback, IntPtr _pNotifyUserArg, ref IntPtr _ppChannelConnectionId);

        /// <summary>
        /// The answer comes only through the returned uint, since there is no out parameter.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_IsChannelOnline(IntPtr _pChannelConnectionId, LinxCsApi.LINX_SPIPPORT _DspId_E);

        [DllImport(Library)]
        public static extern uint LINX_ClosePhysicalChannel(IntPtr _pChannelConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_GetPhysicalChannelState(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_PHYSICALCHANNEL_STATE _pPhysicalChannelState_X);

        [DllImport(Library)]
        public static extern uint LINX_GetChannelStatistics(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_CHANNEL_STATISTICS _pChannelStat_X);

        [DllImport(Library)]
        public static extern uint LINX_GetServerLtcInput(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_TIMECODE _pTcInSrc_X);

        [DllImport(Library)]
        public static extern uint LINX_GetServerCapacity(IntPtr _pChannelConnectionId, ref uint _pCapacityInField_U32, ref uint _pPercentageCapacity_U32);

        /// <summary>
        /// The ticket is written through the ref uint; it is the value LINX_PushClipInfo takes.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_PushClip(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pClipIdSrc_X, ref LinxCsApi.LINX_ID _pClipIdDst_X, ref LinxCsApi.LINX_IPADDRESS _pIpTgt_X, bool _CopyShort_B, ref uint _pTicket_U32);

        [DllImport(Library)]
        public static extern uint LINX_PushClipInfo(IntPtr _pChannelConnectionId, uint _Ticket_U32, ref LinxCsApi.LINX_PUSHCLIPINFO _pPushClipInfo_X);

        [DllImport(Library)]
        public static extern uint LINX_PushAllClipInfo(IntPtr _pChannelConnectionId, ref uint _pNbInfo_U32, ref LinxCsApi.LINX_PUSHCLIPINFO[] _pPushClipInfo_X);

        /// <summary>
        /// Has the same parameter list as LINX_CreateClip; only the entry point differs, so calling
        /// the wrong one still compiles.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_CopyClip(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pClipIdSrc_X, ref LinxCsApi.LINX_TIMECODE _pTcInSrc_X, ref LinxCsApi.LINX_TIMECODE _pTcOutSrc_X, ref LinxCsApi.LINX_ID _pClipIdDst_X, ref LinxCsApi.LINX_TIMECODE _pTcInDst_X);

        [DllImport(Library)]
        public static extern uint LINX_CreateClip(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pClipIdSrc_X, ref LinxCsApi.LINX_TIMECODE _pTcInSrc_X, ref LinxCsApi.LINX_TIMECODE _pTcOutSrc_X, ref LinxCsApi.LINX_ID _pClipIdDst_X, ref LinxCsApi.LINX_TIMECODE _pTcInDst_X);

        [DllImport(Library)]
        public static extern uint LINX_DeleteClip(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pClipId_X);

        [DllImport(Library)]
        public static extern uint LINX_StopClipCreation(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pClipId_X, ref LinxCsApi.LINX_TIMECODE _pTcOutDst_X);

        /// <summary>
        /// The protect flag is marshalled as a 4-byte BOOL.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetClipProtectFlag(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pClipId_X, bool _Protected_B);

        [DllImport(Library)]
        public static extern uint LINX_SetOption(IntPtr _pChannelConnectionId, LinxCsApi.LINX_OPTION _Option_E, uint _Flag_U32, uint _Value_U32);

        [DllImport(Library)]
        public static extern uint LINX_SetArchiveStatus(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pClipId_X, ref LinxCsApi.LINX_CLIP_ARCHIVE_VALUES _pArchiveValues_X);

        [DllImport(Library)]
        public static extern uint LINX_StartInfoPlaySession(IntPtr _pChannelConnectionId, LinxCsApi.LINX_LOGICAL_CHANNEL _Channel_E, ref LinxCsApi.LINX_INFOPLAY _pInfoPlay_X);

        [DllImport(Library)]
        public static extern uint LINX_StartInfoRecSession(IntPtr _pChannelConnectionId, LinxCsApi.LINX_LOGICAL_CHANNEL _Channel_E, ref LinxCsApi.LINX_INFOREC _pInfoRec_X);

        [DllImport(Library)]
        public static extern uint LINX_StartInfoLtcSession(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_INFOLTC _pInfoLtc_X);

        [DllImport(Library)]
        public static extern uint LINX_SynchronizeDatabase(IntPtr _pChannelConnectionId, LinxCsApi.LINX_DATABASEID _DatabaseId_E, ref uint _pNbElemInDatabase_U32);

        [DllImport(Library)]
        public static extern uint LINX_SynchronizeDatabaseEx(IntPtr _pChannelConnectionId, LinxCsApi.LINX_DATABASEID _DatabaseId_E, ref uint _pNbElemInDatabase_U32, uint _Arg_U32, uint[] _pArg_U32);

        /// <summary>
        /// The callback can be invoked only while its delegate is reachable, so keep it referenced
        /// at least until this call returns, and longer if the native side may call it later.
        /// _pSynchroUserArg is passed as-is.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SynchronizeDatabaseCB(IntPtr _pChannelConnectionId, LinxCsApi.LINX_DATABASEID _DatabaseId_E, ref uint _pNbElemInDatabase_U32, uint _Arg_U32, uint[] _pArg_U32, LinxCsApi.LINX_SYNCHRODB_CALLBACK _pSynchroCallback_F, IntPtr _pSynchroUserArg);

        /// <summary>
        /// LINX_GetNextRecordMetadata takes no cursor, so any position between these calls is held
        /// natively per channel handle and database id.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetFirstRecordMetadata(IntPtr _pChannelConnectionId, LinxCsApi.LINX_DATABASEID _DatabaseId_E, ref uint _pNbElemInDatabase_U32);

        [DllImport(Library)]
        public static extern uint LINX_GetNextRecordMetadata(IntPtr _pChannelConnectionId, LinxCsApi.LINX_DATABASEID _DatabaseId_E);

        [DllImport(Library)]
        public static extern uint LINX_LookForRecord(IntPtr _pChannelConnectionId, LinxCsApi.LINX_DATABASEID _DatabaseId_E, ref LinxCsApi.LINX_ID _pId_X, bool _LoadMetatdataInTableParam_B);

        /// <summary>
        /// Commit and Rollback take only the channel handle, so the open update is tracked natively
        /// per channel. The database and id are given only here.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_BeginUpdateTransaction(IntPtr _pChannelConnectionId, LinxCsApi.LINX_DATABASEID _DatabaseId_E, ref LinxCsApi.LINX_ID _pId_X);

        [DllImport(Library)]
        public static extern uint LINX_CommitUpdateTransaction(IntPtr _pChannelConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_RollbackUpdateTransaction(IntPtr _pChannelConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_ClearServerTable(IntPtr _pChannelConnectionId, LinxCsApi.LINX_SERVER_TABLE _ServerTable_E);

        /// <summary>
        /// Derives a logical-channel handle from the physical-channel handle. That value is what
        /// the close, state, preload and manage calls below take.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_OpenLogicalChannel(IntPtr _pChannelConnectionId, LinxCsApi.LINX_LOGICAL_CHANNEL _LogicalChannel_E, LinxCsApi.LINX_CHANNEL_OPENMODE _OpenMode_E, ref IntPtr _ppAvChannelConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_CloseLogicalChannel(IntPtr _pAvChannelConnectionId);

        [DllImport(Library)]
        public static extern uint LINX_GetLogicalChannelState(IntPtr _pAvChannelConnectionId, ref LinxCsApi.LINX_LOGICALCHANNEL_STATE _pLogicalChannelState_X);

        [DllImport(Library)]
        public static extern uint LINX_GetLogicalChannelStateEx(IntPtr _pAvChannelConnectionId, ref LinxCsApi.LINX_LOGICALCHANNEL_STATE_EX _pLogicalChannelStateEx_X);

        [DllImport(Library)]
        public static extern uint LINX_PreloadClip(IntPtr _pAvChannelConnectionId, ref LinxCsApi.LINX_ID _pClipIdSrc_X, ref LinxCsApi.LINX_TIMECODE _pTcInSrc_X, ref LinxCsApi.LINX_TIMECODE _pTcOutSrc_X);

        [DllImport(Library)]
        public static extern uint LINX_ManageLogicalChannel(IntPtr _pAvChannelConnectionId, LinxCsApi.LINX_CHANNEL_CONTROL_OP _ChannelControlOp_E, ref LinxCsApi.LINX_CHANNEL_CONTROL_PARAM _pChannelControlParam_X);

        /// <summary>
        /// The result count is passed by ref beside a pinned byte array, and _pCallbackArg is
        /// passed as-is with no marshalling.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_MakeSpipTransaction(IntPtr _pSpipConnectionId, byte _Cmd1_U8, byte _Cmd2_U8, uint _NbData_U32, byte[] _pData_U8, IntPtr _pCallbackArg, ref uint _pNbResultData_U32, byte[] _pResultData_U8);

        /// <summary>
        /// Yields the playlist handle used by LINX_ManagePlaylistElement, LINX_AccessTagArray and
        /// LINX_ClosePlaylist; LINX_PreloadPlaylist takes a logical-channel handle instead.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_OpenPlaylist(IntPtr _pChannelConnectionId, ref LinxCsApi.LINX_ID _pPlaylistId_X, ref LinxCsApi.LINX_PLAYLISTOPENPARAM _pOpenParam_X, ref IntPtr _ppPlaylistChannelId);

        [DllImport(Library)]
        public static extern uint LINX_ManagePlaylistElement(IntPtr _pPlaylistChannelId, LinxCsApi.LINX_PLAYLISTELEMENTOP _PlaylistElementOp_E, ref LinxCsApi.LINX_PLAYLISTELEMENTOPPARAM _pPlaylistOpParam_X);

        [DllImport(Library)]
        public static extern uint LINX_PreloadPlaylist(IntPtr pLogicalChannelConnectionId, ref LinxCsApi.LINX_PLAYLISTPRELOADPARAM _pPreloadParam_X);

        [DllImport(Library)]
        public static extern uint LINX_ClosePlaylist(IntPtr _pPlaylistChannelId);

        [DllImport(Library)]
        public static extern uint LINX_AccessTagArray(IntPtr _pPlaylistChannelId, LinxCsApi.LINX_TAGARRAYOP _TagArrayOp_E, ref LinxCsApi.LINX_TAG _pTag_X, ref uint _pVal_U32);

        /// <summary>
        /// The tag setters and getters take no handle, so they only fill or read a LINX_TAG held by
        /// the caller. LINX_AccessTagArray is the call that combines a tag with an open playlist.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetTagGPI(ref LinxCsApi.LINX_TIMECODE _pTc_X, byte _Nb_U8, LinxCsApi.LINX_GPI_TYPE _Type_E, ref LinxCsApi.LINX_TAG _pTag_X);

        [DllImport(Library)]
        public static extern uint LINX_GetTagGPI(ref LinxCsApi.LINX_TAG _pTag_X, ref LinxCsApi.LINX_TIMECODE _pTc_X, ref byte _pNb_U8, ref LinxCsApi.LINX_GPI_TYPE _pType_E);

        /// <summary>
        /// The map is a blittable enum array, passed pinned, with _MapSize_U32 as its element
        /// count.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetTagAudioSwap(ref LinxCsApi.LINX_TIMECODE _pTc_X, LinxCsApi.LINX_AUDIO_CHANNEL[] _pAudioOutputMap_E, uint _MapSize_U32, ushort _Duration_U16, ref LinxCsApi.LINX_TAG _pTag_X);

        /// <summary>
        /// The enum array has no [Out], but it is blittable and pinned, so entries written natively
        /// still land in it. _pMapSize_U32 is passed by ref, so the native side can report a count
        /// back.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetTagAudioSwap(ref LinxCsApi.LINX_TAG _pTag_X, ref LinxCsApi.LINX_TIMECODE _pTc_X, LinxCsApi.LINX_AUDIO_CHANNEL[] _pAudioOutputMap_E, ref uint _pMapSize_U32, ref ushort _pDuration_U16);

        [DllImport(Library)]
        public static extern uint LINX_SetTagHide(ref LinxCsApi.LINX_TIMECODE _pTc_X, bool _Hide_B, ref LinxCsApi.LINX_TAG _pTag_X);

        /// <summary>
        /// Boolean is the same type as bool, so this marshals as a 4-byte BOOL, just like _pMute_B
        /// below.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetTagHide(ref LinxCsApi.LINX_TAG _pTag_X, ref LinxCsApi.LINX_TIMECODE _pTc_X, ref Boolean _pHide_B);

        [DllImport(Library)]
        public static extern uint LINX_SetTagMute(ref LinxCsApi.LINX_TIMECODE _pTc_X, bool _Mute_B, ref LinxCsApi.LINX_TAG _pTag_X);

        [DllImport(Library)]
        public static extern uint LINX_GetTagMute(ref LinxCsApi.LINX_TAG _pTag_X, ref LinxCsApi.LINX_TIMECODE _pTc_X, ref bool _pMute_B);

        /// <summary>
        /// The Int16 gains are passed pinned, with _ArrayElemCnt_U32 as their count.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetTagAudioInputGain(ref LinxCsApi.LINX_TIMECODE _pTc_X, Int16[] _pGainArray_S16, uint _ArrayElemCnt_U32, ref LinxCsApi.LINX_TAG _pTag_X);

        [DllImport(Library)]
        public static extern uint LINX_GetTagAudioInputGain(ref LinxCsApi.LINX_TAG _pTag_X, ref LinxCsApi.LINX_TIMECODE _pTc_X, Int16[] _pGainArray_S16, ref uint _pArrayElemCnt_U32);

        /// <summary>
        /// The id bytes travel with an explicit size, unlike in LINX_SetIdUmID.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_SetTagTrigger(ref LinxCsApi.LINX_TIMECODE _pTc_X, byte[] _pId_U8, uint _IdSize_U32, byte _Type_U8, ref LinxCsApi.LINX_TAG _pTag_X);

        [DllImport(Library)]
        public static extern uint LINX_GetTagTrigger(ref LinxCsApi.LINX_TAG _pTag_X, ref LinxCsApi.LINX_TIMECODE _pTc_X, byte[] _pId_U8, ref uint _pIdSize_U32, ref byte _pType_U8);

        /// <summary>
        /// Renders a uint result code as text, using the same StringBuilder and count rule as
        /// LINX_IdToString.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetResCodeStringBuf(uint _ResCode_U32, ref uint _pNbMaxChar_U32, StringBuilder _pString_c);

        /// <summary>
        /// Uses the same buffer rule, keyed by an event id instead of a result code.
        /// </summary>
        [DllImport(Library)]
        public static extern uint LINX_GetEventStringBuf(LinxCsApi.LINX_EVENTID _EventId_E, ref uint _pNbMaxChar_U32, StringBuilder _pString_c);
    }
}
