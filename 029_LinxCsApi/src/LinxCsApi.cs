using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LinxCsApi
{
    /// <summary>
    /// Main Class to link Linx C library functions with C# programs.
    /// </summary>
    /// <remarks>
    /// 
    /// <para>
    /// As this class is dll wrapper, it can't be instantiated trivially, 
    /// thus, we strongly recommend to use one instance only.
    /// </para>
    /// 
    /// <para>
    /// As C# functions do not use pointers as output to modify function parameters, 
    /// ref parameters are modified to avoid any code change.
    /// For fixed size array parameters, C# provides MarshalAs attribute but 
    /// does not accept any variable for array size.
    /// As a workaround, constantes have been declared in order to initialize arrays size.
    /// Finally, to be consistent with C# coding rule, all structures are renamed.
    /// C structures start with LINX_ prefix and end with _X suffix (except few exceptions).
    /// These two suffix/prefix are withdrawed for C# structures.
    /// </para>
    /// 
    /// <para>
    /// Example: 
    /// <para>C structure LINX_ID_X => C# structure LinxCsApi.LINX_ID </para>
    /// </para>
    /// 
    /// </remarks>
    /// 
    public class LinxCsApi
    {
        /// <summary>
        /// Chosen once per process from the pointer size: 8 bytes means a 64-bit process, so every
        /// call below goes to LinxCsApi64, otherwise to LinxCsApi32. A process cannot change
        /// bitness while running, so a static field read at type load is enough. Every wrapper
        /// keeps the same if/else shape, so a new entry point has to be declared in both
        /// LinxCsApi64 and LinxCsApi32 with identical signatures.
        /// </summary>
        private static bool is64bits = (IntPtr.Size == 8);

        #region Constants

        // Maximum number of records by database
        public const uint LINX_MAX_CLIP_DATABASERECORD = 10828;
        /// <summary>
        /// The record limits are sized per database kind and line up with LINX_DATABASEID: clip,
        /// playlist, playlist element, machine, timecode table and cue point.
        /// </summary>
        public const uint LINX_MAX_PLAYLIST_DATABASERECORD = 110;
        public const uint LINX_MAX_PLAYLISTELEMENT_DATABASERECORD = 1000;
        public const uint LINX_MAX_MACHINE_DATABASERECORD = 30;
        public const uint LINX_MAX_TCTABLE_DATABASERECORD = 500;
        public const uint LINX_MAX_CUEPOINT_DATABASERECORD = 600;

        //////////////////////////////////
        // Linx Server Config Info         
        public const uint LINX_SERVERCONFIGINFO_MAX_NAME_LEN = 32;
        /// <summary>
        /// Upper bound on entries a caller would usually pre-size for LINX_GetListOfConfig; the
        /// wrapper itself does not enforce it.
        /// </summary>
        public const uint LINX_SERVERCONFIGINFO_CONFIG_MAX = 16;

        //////////////////////////////////
        // BOF Error codes
        public const uint BOFERR_NO_ERROR = (0);
        /// <summary>
        /// All BOF codes share the 0xC009 high word, so (rc &amp; 0xFFFF0000) == 0xC0090000
        /// separates them from success (0). The low word groups them: 0x00xx generic, 0x01xx
        /// parameter and data, 0x015x connection, 0x02xx I/O and state, 0x09xx system.
        /// </summary>
        public const uint BOFERR_INVALID_HANDLE_VALUE = (0xC0090001);
        /// <summary>
        /// These are uint, so compare them against the uint returned by every LINX_ wrapper; do not
        /// cast them to int, because the 0xC... values turn negative.
        /// </summary>
        public const uint BOFERR_NOT_ENOUGH_RESOURCE = (0xC0090002);
        public const uint BOFERR_OPERATION_FAILED = (0xC0090003);
        public const uint BOFERR_INTERNAL_ERROR = (0xC0090004);
        public const uint BOFERR_INSTALL_FAILED = (0xC0090005);
        public const uint BOFERR_INVALID_PARAM = (0xC0090101);
        public const uint BOFERR_WRONG_SIZE = (0xC0090102);
        public const uint BOFERR_BUFFER_TOO_SMALL = (0xC0090103);
        public const uint BOFERR_BUFFER_TOO_LARGE = (0xC0090104);
        public const uint BOFERR_WRONG_BUFFER_SIZE = (0xC0090105);
        public const uint BOFERR_INVALID_PROPERTY = (0xC0090106);
        public const uint BOFERR_INVALID_PROPERTY_VALUE = (0xC0090107);
        public const uint BOFERR_BAD_DATA = (0xC0090108);
        public const uint BOFERR_NOT_FOUND = (0xC0090109);
        public const uint BOFERR_INVALID_SIZE = (0xC009010A);
        public const uint BOFERR_FULL = (0xC009010B);
        public const uint BOFERR_EMPTY = (0xC009010C);
        /// <summary>
        /// 0xC009010D and 0xC0090113 are not assigned here; a code between these values is not one
        /// of the named constants.
        /// </summary>
        public const uint BOFERR_ONLY_ONE_INSTANCE = (0xC009010E);
        public const uint BOFERR_INVALID_OPERATION = (0xC009010F);
        public const uint BOFERR_NO_MORE_DATA = (0xC0090110);
        public const uint BOFERR_INVALID_STATE = (0xC0090111);
        public const uint BOFERR_NOT_SUPPORTED = (0xC0090112);
        public const uint BOFERR_INVALID_FORMAT = (0xC0090114);
        public const uint BOFERR_INVALID_PORT_NUMBER = (0xC0090115);
        public const uint BOFERR_INVALID_CHECKSUM = (0xC0090116);
        public const uint BOFERR_INVALID_FAMILY = (0xC0090117);
        public const uint BOFERR_INVALID_COMMAND = (0xC0090118);
        public const uint BOFERR_INVALID_ANSWER = (0xC0090119);
        public const uint BOFERR_INVALID_STACK = (0xC009011A);
        public const uint BOFERR_DB_PACKETLOST = (0xC009011B);
        public const uint BOFERR_TRANSACTIONPENDING = (0xC009011C);
        public const uint BOFERR_NOTRANSACTIONPENDING = (0xC009011D);
        public const uint BOFERR_VALUE_RANGE = (0xC009011E);
        public const uint BOFERR_BAD_TYPE = (0xC009011F);
        public const uint BOFERR_READONLY = (0xC0090120);
        public const uint BOFERR_BADCHANNELTYPE = (0xC0090122);
        public const uint BOFERR_EOF = (0xC0090123);
        public const uint BOFERR_SKT_INIT = (0xC0090152);
        public const uint BOFERR_INIT = (0xC0090155);
        public const uint BOFERR_NOMORE_CONNECTION = (0xC0090156);
        public const uint BOFERR_TOOMANY_RETRIES = (0xC0090157);
        public const uint BOFERR_TIMEOUT = (0xC0090201);
        public const uint BOFERR_WRONG_MODE = (0xC0090203);
        public const uint BOFERR_BAD_CRC = (0xC0090204);
        public const uint BOFERR_OVERRUN = (0xC0090205);
        public const uint BOFERR_UNDERRUN = (0xC0090206);
        public const uint BOFERR_ALREADY_OPENED = (0xC0090207);
        public const uint BOFERR_NOT_OPENED = (0xC0090208);
        public const uint BOFERR_RUNNING = (0xC0090209);
        public const uint BOFERR_STOPPED = (0xC0090210);
        public const uint BOFERR_STILL_CONNECTED = (0xC0090211);
        public const uint BOFERR_CANNOT_START = (0xC0090212);
        public const uint BOFERR_CANNOT_STOP = (0xC0090213);
        public const uint BOFERR_NOT_AVAILABLE = (0xC0090214);
        public const uint BOFERR_OPEN = (0xC0090215);
        public const uint BOFERR_CREATE = (0xC0090216);
        public const uint BOFERR_READ = (0xC0090217);
        public const uint BOFERR_WRITE = (0xC0090218);
        public const uint BOFERR_SEEK = (0xC0090219);
        public const uint BOFERR_CLOSE = (0xC0090220);
        public const uint BOFERR_NO_MORE_HANDLE = (0xC0090221);
        public const uint BOFERR_BAD_STATUS = (0xC0090222);
        public const uint BOFERR_CONNECT = (0xC0090223);
        public const uint BOFERR_PURGE = (0xC0090224);
        public const uint BOFERR_NOT_IMPLEMENTED = (0xC0090901);
        public const uint BOFERR_IN_PROGRESS = (0xC0090902);
        public const uint BOFERR_OUT_OF_MEMORY = (0xC0090903);
        public const uint BOFERR_XML_PARSER_FAILED = (0xC0090904);
        public const uint BOFERR_OPEN_FILE_FAILED = (0xC0090905);
        public const uint BOFERR_CREATE_HANDLE_FAILED = (0xC0090906);
        public const uint BOFERR_CREATE_THREAD_FAILED = (0xC0090907);
        public const uint BOFERR_GETFILEPOS_FAILED = (0xC0090908);
        public const uint BOFERR_SETFILEPOS_FAILED = (0xC0090909);
        public const uint BOFERR_XML_WRITER_FAILED = (0xC009090A);
        /// <summary>
        /// Base values for server refusals: the low byte holds the NACK code. For example,
        /// NACK_ILLEGALVALUE (5) arrives as 0xC009FF05 and NACK_SDTI_PROCESSING (128) as
        /// 0xC009FE80, which LINX_GetResCodeString can turn into text.
        /// </summary>
        public const uint BOFERR_NACK_CODE_RANGE = (0xC009FF00);
        /// <summary>
        /// NACK1 codes use a separate base 0xFE00 below the NACK base 0xFF00, so the two code
        /// tables can reuse the same low-byte numbers.
        /// </summary>
        public const uint BOFERR_NACK1_CODE_RANGE = (0xC009FE00);

        //////////////////////////////////
        // LINX_NACK_ERROR NACK codes from Linx
        public const uint NACK_IDNOTFOUND = (1);         /* Record not found */
        public const uint NACK_STILLRECORDING = (2);         /* Invalid command while clip is in creation */
        public const uint NACK_ALREADYDONE = (3);         /* Command has no effect (Play while playing...) */
        public const uint NACK_IDALREADYEXIST = (4);         /* Id of created element already present in server */
        public const uint NACK_ILLEGALVALUE = (5);         /* Bad parameter in command */
        public const uint NACK_DATABASEFULL = (6);         /* Database can't accept new record */
        public const uint NACK_DISKFULL = (7);         /* No more space available on the device */
        public const uint NACK_INVALIDPORT = (9);         /* Bad logical channel id */
        public const uint NACK_PLAYLISTFULL = (10);        /* number max of element in playlist has been reach */
        public const uint NACK_CMDWHILEBUSY = (11);        /* command not valid in the current context */
        public const uint NACK_INVALIDPOSITION = (12);        /* position of the element in playlist is not compatible with the new value */
        public const uint NACK_PORTNOTACTIVE = (13);        /* receiveing non-valid command on the notification port */
        public const uint NACK_IDPROTECTED = (14);        /* clip is protected */
        public const uint NACK_NOTSUPPORTED = (15);        /* server config doesn't support this command */
        public const uint NACK_SYSTEMERROR = (16);        /* indicates that command failed from system point of view                                             (I/O error for instance)                                              command details are in event message          */
        public const uint NACK_PORTNOTIDLE = (17);        /* command impossible physical port is not idle */
        public const uint NACK_UPDATECLIP = (18);        /* delete clip while source server is updating it */
        public const uint NACK_CUENOTDONE = (19);        /* indicate an illegal _Channel_E transition                                             the loaded clip doesn't match command Cue type          */
        public const uint NACK_AV_TOO_CLOSE_TO_TRANSITION = (20);    /* there are too few audio samples between the current position                                             and the next visual and audio transition.                                           as as consequence no audio transition can be performed,                                             and the visual effect is performed with a cut instead          */
        public const uint NACK_AV_WITHIN_EFFECT = (21);    /* command did not succeed since the visual transition                                             is not yet ready to be paused          */
        public const uint NACK_ACCESSDENIED = (22);        /* can't modify clip  */
        public const uint NACK_TARGETISLOCAL = (23);        /* can't downloadClip to same server */
        public const uint NACK_NOLSMIDFOUND = (24);        /* indicate that the source clip            doesn't contains LSM id, the transfer can't take place          */
        public const uint NACK_BAD_NUM_PLS = (25);        /* wrong playlist number not between 1..NB_MAX_PLS          */
        public const uint NACK_TAGNOTFOUND = (26);        /* HAL_TagRemove -> tag not found */
        public const uint NACK_TAGERROR = (27);        /* HAL_TagInsert -> error when adding a Tag */
        public const uint NACK_SOURCENOTACLIP = (28);        /* try to edit from pool of old delete mxf */
        public const uint NACK_DF_NDF_CONFLICTONCLIP = (29);        /* a clip with the same UMID and different framerate was already present */
        /// <summary>
        /// In the entries from here on the comment sits between the "=" and the value; the value is
        /// still the number in parentheses at the end of each line.
        /// </summary>
        public const uint NACK_TARGET_XFILE =                  /* copy or move between x-FILE not supported */ (30);
        public const uint NACK_SOURCE_XFILE =                  /* NACK_TARGET_MACHINE_NOTFOUND & NACK_SOURCE_XFILE changed to                                            NACK_PARALLEL_ID_ON_SAME_XFILE and NACK_PARALLEL_ID_NOT_FOUND in version 304  */ (31);
        public const uint NACK_TARGET_MACHINE_NOTFOUND =       /* idTarget of invalid machine*/ (32);
        public const uint NACK_INVALIDDELAYVALUE =             /* CueId_U32==(LINX_CUE_DELAY_ADD_FIELD or LINX_CUE_DELAY_ADD_PICO_SEC)                                            but DelayValue_U32 is higher than half of buffer delay          */ (33);
        public const uint NACK_TARGETALREADYEXIST =            /* indicates that clip parent already present on target */ (34);
        public const uint NACK_FORMATERROR =                   /* bad vers or wrong sub part (for example send a mxf with                                            just the extension header but no intra streams */ (35);
        public const uint NACK_GROWINGCLIP_NOref =             /* the server couldn't request  growingclip  on the other server                                            or couldn't find the growing clip in the database          */ (36);
        public const uint NACK_PLAYLISTNOTFOUND =              /* the playlist of the element is not supported          */ (37);
        public const uint NACK_INVALIDCONFIG =                 /* Reset signature file not found */ (38);
        public const uint NACK_NOMAPPARAMETER =                /* Missing parameter in the message */ (39);
        public const uint NACK_ALREADYPLAYING =                /* Play with bad mode (not from cue command) in the current context */ (40);
        public const uint NACK_RETURN_TOO_LONG =               /* the return time donated by a machine is too long */ (41);
        public const uint NACK_BAD_PLST_POS =                  /* The position of the command in playlist isn't consistent  bad for instance if the machine is playing this element  or the first element of the Playlist "ON AIR" when CuePosition Current */ (42);
        public const uint NACK_INSERT_PL_ERROR =               /* internal playlist error, can't handle insert */ (43);
        public const uint NACK_MACHNUMBER_DIFFERENT =          /* if the SPI master numMachine  equals 0  the source and destination */ (44);
        public const uint NACK_MAKECLIPERROR =                 /* error  the server couldn't save the mxfs  error ni space or file or I/Os error */ (45);
        public const uint NACK_BADVARIDFORMAT = (46);
        public const uint NACK_WRONG_TARGET_MACHINE =          /* can't download clip on this machine          */ (47);
        public const uint NACK_NOT_A_TL = (48);        /* command not compatible with a TL with this Id */
        public const uint NACK_TL_BAD_TRACK =                  /* track Not valid for the TL Id */ (49);
        public const uint NACK_TL_ONAIR = (50);        /* can't remove element in current TL */
        public const uint NACK_TL_CLEAR_TRACK =                /* attempted to clear a track from a TL with one track */ (51);
        public const uint NACK_TL_LOCKED =                     /* command not available TL is locked */ (52);
        public const uint NACK_BAD_NUM_TL =                    /* wrong Timeline number          */ (53);
        public const uint NACK_BAD_ELEM_TL =                   /* wrong element id in current timeline */ (54);
        public const uint NACK_BAD_POINTER_TL =                /* current pointer not between tcstart tcstop */ (55);
        public const uint NACK_TL_INTERNAL_ERROR =             /* tracks of the timeline are not  correctly synchronized */ (56);
        public const uint NACK_TL_CURRENT_NOTDEFINED =         /* current tracknumber, currpltrack, current PL or loop not defined */ (57);
        public const uint NACK_TL_NO_TRACK_DEFINED =           /* no track defined, no video track, ... */ (58);
        public const uint NACK_TLORPLST_NOTFOUND =             /* this variable id points to nothing */ (59);
        public const uint NACK_TL_ELEM_NOTFOUND =              /* there are no next, or previous element in timeline */ (60);
        public const uint NACK_BAD_RANGE =                     /* tcOut > tcIn for example          */ (61);
        public const uint NACK_BAD_RANGE_IN =                  /* TCIn < start or TCIn > stop of current pl and not an add loop          */ (62);
        public const uint NACK_BAD_RANGE_ref =                 /* TCOut < start or TCOut > stop of current pl and not an add loop          */ (63);
        public const uint NACK_UPDATE_ERROR =                  /* current element already modified not possible to init the update */ (64);
        public const uint NACK_TL_ALREADY_EXIST =              /* This variable id is already defined          */ (65);
        public const uint NACK_TL_NOT_COMPATIBLE =             /* Playlist and timeline format are not compatible on timeline creation */ (66);
        public const uint NACK_TL_DIFFERENT_CONFIG =           /* server config is different of src TL config */ (67);
        public const uint NACK_TL_NOT_FOUND =                  /* this variable id in command isn't a TL id */ (68);
        public const uint NACK_TL_WRONG_CONFIGNUMBER =         /* number of tracks when copying a tl or setting the tl config header is not compatible */ (69);
        public const uint NACK_TL_WRONG_CONFIGMONONUMBER =     /* number of monos or streams is not correct when copying a tl */ (70);
        public const uint NACK_TL_WRONG_AUDIOCONFIG =          /* number of audio tracks is not correct when copying a tl */ (71);
        public const uint NACK_TL_NOTEMPTY =                   /* can't copy or restore an element if the tl is not empty */ (72);
        public const uint NACK_INVALID_CUT =                   /* active cut is usable in timeline*/ (73);
        public const uint NACK_PORT_NOT_OPENED =                       /* command impossible linx port is not open */ (74);
        public const uint NACK_PLAYLIST_EMPTY =                /* Applicable for commands TL_StartPlsAtTC_CODE and TL_StartPlsProgram and if pl track empty */ (80);
        public const uint NACK_BAD_NUM_PAGE =                  /* CC: wrong number of page (not 0 or 1) */ (81);
        public const uint NACK_BAD_NUM_BANK =                  /* CC: wrong number of bank in page (not 0 or 1) */ (82);
        public const uint NACK_INVALID_BCD_TIMECODE =          /* NRT: invalid BCD timecode parameter(TC) into TCPosition_X */ (83);
        public const uint NACK_PLAYLIST_NOT_EMPTY =            /* NRT: Playlist can't be preloaded because channel is not empty */ (84);
        public const uint NACK_WAITFORMATERIAL =               /* Capture in progress, not finished, can't copy clip */ (96);
        public const uint NACK_SERVER_RESSOURCE_ERROR =                /* Generic error indicates the server is running out of resource                                           (s_LinxWorkspace_X.pReplySessionInProgress_X garbage collector problem for lite lcd)          */ (97);
        public const uint NACK_EE_ERROR =                      /* Engine Editing Error */ (98);
        public const uint NACK_TEMP_ERROR =                    /* Template generic error cod for all HAL errors in a template   can be returned by  PreloadPLTemplate  StartTemplate  CreateVarFromTemplate   StartTemplateWithProps substitution template done          */ (99);
        public const uint NACK_TEMP_DUPLICATE_ID =             /* Template its not valid: Duplicated component ID  can be returned by  PreloadPLTemplate   StartTemplate   CreateVarFromTemplate   StartTemplateWithProps substitution template done          */ (100);
        public const uint NACK_TEMP_MACHINE_NOT_READY =                /* Machine its not ready: Machine its not up connected and ready to receive commands  can be returned by  PreloadPLTemplate   StartTemplate   CreateVarFromTemplate   StartTemplateWithProps substitution template done          */ (101);
        public const uint NACK_DUPLICATE_ID_VAR_ID =                   /* The Variable ID already exist */ (102);

        //////////////////////////////////
        // LINX_NACK1_ERROR NACK1 codes from Linx
        public const uint NACK_SDTI_PROCESSING =               /* command received while server is stopping sdti conection (disconnect event) */ (128);

        //////////////////////////////////
        // Additional Logical channel_E limits

        public const int LINX_LOGICAL_CHANNEL_SIZE = 12;

        #endregion Constants

        #region Public Methods

        /// <summary>
        /// Get current Linx library version.
        /// </summary>
        /// <param name="_pVersion_U32">returned version.
        /// Version number has format M.mm.zzzz.BBBB: major version M, minor version mm, zzzz micro version and BBBB build version.</param>
        /// <returns>Error code</returns>                     
        public static uint LINX_GetVersion(
            ref uint _pVersion_U32)
        {

            // Same dispatch as in every public method: the native library matching the process
            // bitness gets the call, and its return code is passed back unchanged.
            if (is64bits)
            {
                // The version is packed as M.mm.zzzz.BBBB in one uint, per the summary; decode it
                // by digit groups, not by bytes.
                return LinxCsApi64.LINX_GetVersion(ref _pVersion_U32);
            }
            else
            {
                return LinxCsApi32.LINX_GetVersion(ref _pVersion_U32);
            }

        }

        /// <summary>
        /// Initialize Linx library.
        /// </summary>
        /// <param name="_pLinxInitializeParam_X">Structure with Linx library configuration.</param>
        /// <returns>Error code</returns>
        public static uint LINX_Initialize(
            ref LINX_INITIALIZE_PARAM _pLinxInitializeParam_X)
        {

            if (is64bits)
            {
                // Call before any connection function; the structure is passed by ref so the
                // native side reads the caller's settings in place.
                return LinxCsApi64.LINX_Initialize(ref _pLinxInitializeParam_X);
            }
            else
            {
                return LinxCsApi32.LINX_Initialize(ref _pLinxInitializeParam_X);
            }

        }

        /// <summary>
        /// Get configuration of Linx library (configuration passed during initialization).
        /// </summary>
        /// <param name="_pLinxInitializeParam_X">Structure with Linx library configuration.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetInitializeParam(
            ref LINX_INITIALIZE_PARAM _pLinxInitializeParam_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetInitializeParam(ref _pLinxInitializeParam_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetInitializeParam(ref _pLinxInitializeParam_X);
            }

        }

        /// <summary>
        /// Shut down Linx library.
        /// </summary>
        /// <returns>Error code</returns>
        public static uint LINX_Shutdown()
        {

            if (is64bits)
            {
                // Pairs with LINX_Initialize; handles obtained from connect/open calls are not
                // valid after this returns.
                return LinxCsApi64.LINX_Shutdown();
            }
            else
            {
                return LinxCsApi32.LINX_Shutdown();
            }

        }

        /// <summary>
        /// Create an ID from a string.
        /// </summary>
        /// <param name="_pId_U8">UMID region name.</param>
        /// <param name="_pId_X">Returned ID.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetIdUmID(
            byte[] _pId_U8,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // The byte array is passed as a native pointer with no length, so its content must
                // be laid out as the native side expects, including any terminator.
                return LinxCsApi64.LINX_SetIdUmID(_pId_U8, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetIdUmID(_pId_U8, ref _pId_X);
            }


        }

        /// <summary>
        /// Create an ID from a token and the server Machine Number that will handle this ID.
        /// </summary>
        /// <param name="_Size_U32">UMID region length.</param>
        /// <param name="_pId_U8">UMID region name.</param>
        /// <param name="_pId_X">Returned ID.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetUmid(
            uint _Size_U32,
            byte[] _pId_U8,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // _Size_U32 tells the native side how many bytes of _pId_U8 to read; it must not
                // exceed the array length, because the marshaller passes only a pointer.
                return LinxCsApi64.LINX_SetUmid(_Size_U32, _pId_U8, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetUmid(_Size_U32, _pId_U8, ref _pId_X);
            }


        }

        /// <summary>
        /// Create an ID from a LSM Identifier.
        /// </summary>    
        /// <param name="_NumLsm_U32">LSM number (used to compose lsm id),
        ///  in range [1..LINX_MAX_CLIP_DATABASERECORD].</param>
        /// <param name="_Camera_U8">Camera number (used to compose lsm id), 
        /// in range [0..LINX_MAX_CLIP_PARALLELISM-1].</param>
        /// <param name="_NumMachine_U32">Server Machine Number that will handle this ID.
        /// If value is 0 then the highest idLocM is set</param>
        /// <param name="_pId_X">Returned ID.</param>
        /// <returns>Error code</returns>     
        public static uint LINX_SetIdLsm(
            uint _NumLsm_U32,
            byte _Camera_U8,
            uint _NumMachine_U32,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // Range rules from the docs: _NumLsm_U32 1..LINX_MAX_CLIP_DATABASERECORD (10828);
                // _NumMachine_U32 0 lets the library pick the highest idLocM.
                return LinxCsApi64.LINX_SetIdLsm(_NumLsm_U32, _Camera_U8, _NumMachine_U32, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetIdLsm(_NumLsm_U32, _Camera_U8, _NumMachine_U32, ref _pId_X);
            }

        }

        /// <summary>
        /// Create an ID from a VarId and the server Machine Number that will handle this ID.
        /// </summary>
        /// <param name="_Size_U32">VarId length, 
        /// between LINX_SIZE_OF_LONG_VARID_DESCRIPTOR and LINX_SIZE_OF_SHORT_VARID_DESCRIPTOR</param>
        /// <param name="_pId_U8">VarId name.</param>
        /// <param name="_NumMachine_U32">Server Machine Number. </param>
        /// <param name="_pId_X">Returned ID.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetIdVar(
            uint _Size_U32,
            byte[] _pId_U8,
            uint _NumMachine_U32,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // _Size_U32 gives the VarId length, and the array must hold at least that many
                // bytes.
                return LinxCsApi64.LINX_SetIdVar(_Size_U32, _pId_U8, _NumMachine_U32, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetIdVar(_Size_U32, _pId_U8, _NumMachine_U32, ref _pId_X);
            }

        }

        /// <summary>
        /// Create an ID from a Machine Number.
        /// </summary>
        /// <param name="_NumMachine_U32">Server Machine Number. 
        /// If 0 this will "ask" to the command handling hardware (See remarks)</param>
        /// <param name="_pId_X">Returned ID.</param>
        /// <returns>Error code</returns>
        /// 
        /// <remarks>
        /// 
        /// This method return an ID that enables to send a command on a server machine 
        /// rather on its content. 
        /// 
        /// <para>
        /// This typically means :
        /// <list type="bullet">
        /// <item>
        /// <description>All mode commands (printableCommand, RemoteDSP, DD35, LSMT Config,
        /// Server Remote config or reboot, Reset, LTC Generator)</description>
        /// </item>
        /// <item>
        /// <description>Some Multicam commands like StopAll or Record (filemedia creation)</description>
        /// </item>
        /// </list>
        /// </para>
        /// 
        /// <para>
        /// 
        /// Some examples : 
        /// 
        /// <para>
        /// For a single machine very simple to retrieve: MachineNumber = 1
        /// </para>
        /// 
        /// <para>
        /// In a Bigiron, if one hardware receives a command with this ID it will 
        /// handle the Xt targeted by machine number. 
        /// This means that another X4 hardware receiving the command will go thru 
        /// 'transfer queue' to find the Xt. 
        /// So, those command are actually machine command, not rack command.
        /// To differentiate the rack of command, specific machine has been created, 
        /// then the server is not concerned.
        /// </para>
        /// 
        /// </para>
        /// </remarks>
        public static uint LINX_SetMchId(
            uint _NumMachine_U32,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // With _NumMachine_U32 == 0 the command-handling hardware chooses the target, per
                // the remarks above.
                return LinxCsApi64.LINX_SetMchId(_NumMachine_U32, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetMchId(_NumMachine_U32, ref _pId_X);
            }

        }

        /// <summary>
        /// Create an ID from a playlist number and the server Machine Number that will handle this ID.
        /// </summary>
        /// <param name="_NumPlaylist_U32">Playlist Number.</param>
        /// <param name="_NumMachine_U32">Server Machine Number that will handle this ID.</param>
        /// <param name="_pId_X">Returned ID.</param>
        /// <returns>Error code</returns>      
        public static uint LINX_SetPlaylistId(
            uint _NumPlaylist_U32,
            uint _NumMachine_U32,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_SetPlaylistId(_NumPlaylist_U32, _NumMachine_U32, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetPlaylistId(_NumPlaylist_U32, _NumMachine_U32, ref _pId_X);
            }

        }

        /// <summary>
        /// Create an ID from a playlist element.
        /// </summary>
        /// <param name="_Position_U32">Playlist element position.</param>
        /// <param name="_pId_X">Returned ID.</param>
        /// <returns>Error code</returns>     
        public static uint LINX_SetPlaylistElementId(
            uint _Position_U32,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // The result is an element-position ID, with no playlist or machine in it.
                return LinxCsApi64.LINX_SetPlaylistElementId(_Position_U32, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetPlaylistElementId(_Position_U32, ref _pId_X);
            }

        }

        /// <summary>
        /// Convert an ID in printable string.
        /// </summary>
        /// <param name="_pId_X">ID to convert.</param>
        /// <param name="_pString_c">returned string describing the ID</param>
        /// <returns>Error code</returns>
        public static uint LINX_IdToString(
            ref LINX_ID _pId_X,
            out string _pString_c
            )
        {

            // Public form hides the native buffer-size protocol: it allocates the buffer, calls
            // the private overload and returns a managed string.
            uint rc;

            // 4096 characters is the fixed capacity given to the native side, and nbMaxChar tells
            // it that limit. If the output were longer it would be cut by the native code or the
            // call would fail; a size value returned through the ref argument is not read.
            uint nbMaxChar = 4096;
            // Capacity and maxCapacity are both 4096, so the StringBuilder cannot grow. The
            // marshaller hands the native side exactly that many characters of space.
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            // The string is copied out even when rc reports an error, so on failure _pString_c may
            // be empty or partial; check rc first.
            rc = LINX_IdToString(ref _pId_X, ref nbMaxChar, pString_c);

            _pString_c = pString_c.ToString();

            return rc;
        }

        /// <summary>
        /// Private overload matching the native signature (id, in/out max chars, output buffer);
        /// only the public wrapper above calls it.
        /// </summary>
        private static uint LINX_IdToString(
            ref LINX_ID _pId_X,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pString_c
            )
        {

            if (is64bits)
            {
                // A StringBuilder marshals as a writable native character buffer of its current
                // capacity; its content after the call is what the native side wrote.
                return LinxCsApi64.LINX_IdToString(ref _pId_X, ref _pNbMaxChar_U32, _pString_c);
            }
            else
            {
                return LinxCsApi32.LINX_IdToString(ref _pId_X, ref _pNbMaxChar_U32, _pString_c);
            }

        }

        /// <summary>
        /// Automatic ID generator.
        /// </summary>          
        /// <param name="IdType_E">Identifier type to create (UMID, VARID or MACHID)</param>
        /// <param name="_pId_X">returned ID</param>
        /// <returns>Error code</returns>
        public static uint LINX_GenerateId(
            LINX_ID_TYPE IdType_E,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // Types other than UMID, VARID and MACHID are not listed as supported by the
                // parameter docs.
                return LinxCsApi64.LINX_GenerateId(IdType_E, ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_GenerateId(IdType_E, ref _pId_X);
            }

        }

        /// <summary>
        /// Read Clip ID Timecode.
        /// </summary>  
        /// <param name="_pId_X">Read ID (must be a clip ID).</param>
        /// <param name="_pTimecode_X">Returned timecode.</param>
        /// <returns>Error code</returns>   
        public static uint LINX_GetIdTime(
            ref LINX_ID _pId_X,
            ref LINX_TIMECODE _pTimecode_X)
        {

            if (is64bits)
            {
                // The ID must be a clip ID; other ID types are expected to produce an error code
                // rather than a timecode.
                return LinxCsApi64.LINX_GetIdTime(ref _pId_X, ref _pTimecode_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetIdTime(ref _pId_X, ref _pTimecode_X);
            }

        }

        /// <summary>
        /// Set Machine IP address from input separated values.
        /// </summary>
        /// <param name="_Ip1_U8">first number in ip address.</param>
        /// <param name="_Ip2_U8">second number in ip address.</param>
        /// <param name="_Ip3_U8">third number in ip address.</param>
        /// <param name="_Ip4_U8">fourth number in ip address.</param>
        /// <param name="_Port_U16">Linx port.</param>
        /// <param name="_pIpAddress_X">returned IP address</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetIpAddress(
            byte _Ip1_U8,
            byte _Ip2_U8,
            byte _Ip3_U8,
            byte _Ip4_U8,
            ushort _Port_U16,
            ref LINX_IPADDRESS _pIpAddress_X)
        {

            if (is64bits)
            {
                // The four bytes are the dotted-quad octets in reading order (a.b.c.d), and the
                // port is separate.
                return LinxCsApi64.LINX_SetIpAddress(
                    _Ip1_U8,
                    _Ip2_U8,
                    _Ip3_U8,
                    _Ip4_U8,
                    _Port_U16,
                    ref _pIpAddress_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetIpAddress(
                    _Ip1_U8,
                    _Ip2_U8,
                    _Ip3_U8,
                    _Ip4_U8,
                    _Port_U16,
                    ref _pIpAddress_X);
            }

        }

        /// <summary>
        /// Convert an IP Address in printable string.
        /// </summary>
        /// <param name="_pIpAddress_X">IP Address to convert.</param>
        /// <param name="_pString_c">returned string describing the IP Address</param>
        /// <returns>Error code</returns>
        /// 
        /// <remarks>
        /// 
        /// This method generate multiple formats : 
        /// <para>1xxx: /dev/ttyS@_U16</para>
        /// <para>2xxx: UDP Ip Address</para>       
        /// <para>where x is the device number</para>       
        /// 
        /// </remarks>
        public static uint LINX_IpAdressToString(
            ref LINX_IPADDRESS _pIpAddress_X,
            out string _pString_c
            )
        {

            uint rc;

            // Same fixed 4096-character buffer scheme as LINX_IdToString.
            uint nbMaxChar = 4096;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            // The remarks list the output formats: 1xxx for serial devices and 2xxx for UDP
            // addresses.
            rc = LINX_IpAdressToString(ref _pIpAddress_X, ref nbMaxChar, pString_c);

            _pString_c = pString_c.ToString();

            return rc;

        }

        private static uint LINX_IpAdressToString(
            ref LINX_IPADDRESS _pIpAddress_X,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_IpAdressToString(ref _pIpAddress_X, ref _pNbMaxChar_U32, _pString_c);
            }
            else
            {
                return LinxCsApi32.LINX_IpAdressToString(ref _pIpAddress_X, ref _pNbMaxChar_U32, _pString_c);
            }

        }

        /// <summary>
        /// Create timecode variable from input separated values.
        /// </summary>
        /// <param name="_TimecodeStandard_E">Either pal or ntsc.</param>
        /// <param name="_TimecodeType_E">Either embedded or LTC.</param>
        /// <param name="_Day_U8">day.</param>
        /// <param name="_Month_U8">month.</param>
        /// <param name="_Year_U16">year.</param>
        /// <param name="_Hour_U8">hour.</param>
        /// <param name="_Minute_U8">minute.</param>
        /// <param name="_Second_U8">second.</param>
        /// <param name="_Frame_U8">Frame.</param>
        /// <param name="_Parity_U8">odd even</param>
        /// <param name="_UserArg_U64">user custom data.</param>
        /// <param name="_pTimecode_X">returned timecode</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetTimecode(
            LINX_TIMECODE_STANDARD _TimecodeStandard_E,
            LINX_TIMECODE_TYPE _TimecodeType_E,
            byte _Day_U8,
            byte _Month_U8,
            ushort _Year_U16,
            byte _Hour_U8,
            byte _Minute_U8,
            byte _Second_U8,
            byte _Frame_U8,
            byte _Parity_U8,
            ulong _UserArg_U64,
            ref LINX_TIMECODE _pTimecode_X)
        {

            if (is64bits)
            {
                // The values are not range-checked here, so a bad day, month or frame passes
                // through and is refused, if at all, by the native side.
                return LinxCsApi64.LINX_SetTimecode(
                    _TimecodeStandard_E,
                _TimecodeType_E,
                _Day_U8,
                _Month_U8,
                _Year_U16,
                _Hour_U8,
                _Minute_U8,
                _Second_U8,
                _Frame_U8,
                _Parity_U8,
                _UserArg_U64,
                ref _pTimecode_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetTimecode(
                    _TimecodeStandard_E,
                _TimecodeType_E,
                _Day_U8,
                _Month_U8,
                _Year_U16,
                _Hour_U8,
                _Minute_U8,
                _Second_U8,
                _Frame_U8,
                _Parity_U8,
                _UserArg_U64,
                ref _pTimecode_X);
            }

        }

        /// <summary>
        /// Change the user arg of a timecode.
        /// </summary>
        /// <param name="_pTimecode_X">Input timecode to write userarg</param>
        /// <param name="_UserArg_U64">User custom data.</param>
        /// <returns>Error code</returns>    
        public static uint LINX_SetTimecodeUserArg(
            ref LINX_TIMECODE _pTimecode_X,
            ulong _UserArg_U64)
        {

            if (is64bits)
            {
                // Only UserArg_U64 is meant to change; the structure is passed by ref and updated
                // in place.
                return LinxCsApi64.LINX_SetTimecodeUserArg(
                    ref _pTimecode_X,
                    _UserArg_U64);
            }
            else
            {
                return LinxCsApi32.LINX_SetTimecodeUserArg(
                    ref _pTimecode_X,
                    _UserArg_U64);
            }

        }

        /// <summary>
        /// Read timecode user arg.
        /// </summary>
        /// <param name="_pTimecode_X">Input read timecode from User Arg.</param>
        /// <param name="_pUserArg_U64">returned user custom data.</param>
        /// <returns>Error code</returns>         
        public static uint LINX_GetTimecodeUserArg(
            ref LINX_TIMECODE _pTimecode_X,
            ref ulong _pUserArg_U64)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetTimecodeUserArg(
                    ref _pTimecode_X,
                    ref _pUserArg_U64);
            }
            else
            {
                return LinxCsApi32.LINX_GetTimecodeUserArg(
                    ref _pTimecode_X,
                    ref _pUserArg_U64);
            }

        }

        /// <summary>
        /// Convert a timecode in printable string.
        /// </summary>
        /// <param name="_pTimecodeIn_X">timecode to convert</param>
        /// <param name="_ShowDate_B">display date (YY/DD/MM) in string.</param>
        /// <param name="_ShowStandard_B">display standard NTSC non drop in string.</param>
        /// <param name="_ShowUserArgInfo_B">display user argument of timecode in string.</param>
        /// <param name="_pString_c">returned string describing the timecode</param>
        /// <returns>Error code</returns>
        public static uint LINX_TimecodeToString(
            ref LINX_TIMECODE _pTimecodeIn_X,
            bool _ShowDate_B,
            bool _ShowStandard_B,
            bool _ShowUserArgInfo_B,
            out string _pString_c
            )
        {

            uint rc;

            // Same fixed 4096-character buffer scheme as LINX_IdToString.
            uint nbMaxChar = 4096;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            // The three flags are passed through as-is; the struct's ToString overloads below call
            // this with fixed flag sets.
            rc = LINX_TimecodeToString(
                ref _pTimecodeIn_X,
                _ShowDate_B,
                _ShowStandard_B,
                _ShowUserArgInfo_B,
                ref nbMaxChar,
                pString_c);

            _pString_c = pString_c.ToString();

            return rc;

        }

        private static uint LINX_TimecodeToString(
            ref LINX_TIMECODE _pTimecodeIn_X,
            bool _ShowDate_B,
            bool _ShowStandard_B,
            bool _ShowUserArgInfo_B,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_TimecodeToString(
                    ref _pTimecodeIn_X,
                    _ShowDate_B,
                    _ShowStandard_B,
                    _ShowUserArgInfo_B,
                    ref _pNbMaxChar_U32,
                    _pString_c);
            }
            else
            {
                return LinxCsApi32.LINX_TimecodeToString(
                    ref _pTimecodeIn_X,
                    _ShowDate_B,
                    _ShowStandard_B,
                    _ShowUserArgInfo_B,
                    ref _pNbMaxChar_U32,
                    _pString_c);
            }

        }

        /// <summary>
        /// Perform an operation on input timecode.
        /// </summary>
        /// <param name="_pTimecodeIn_X">timecode to operate.</param>
        /// <param name="_TimecodeOperation_E">Operation to execute.</param>
        /// <param name="_pTimecodeArg_X">Argument used to operation execution.
        /// setUserArg and read userArg ignore input timecode standard.
        /// all other operations ignore input userArg</param>
        /// <param name="_pTimecodeOut_X">returned timecode</param>
        /// <returns>Error code</returns>   
        public static uint LINX_TimecodeOperation(
            ref LINX_TIMECODE _pTimecodeIn_X,
            LINX_TIMECODE_OPERATION _TimecodeOperation_E,
            ref LINX_TIMECODE _pTimecodeArg_X,
            ref LINX_TIMECODE _pTimecodeOut_X)
        {

            if (is64bits)
            {
                // For comparison operations the result's meaning comes from the native library;
                // In, Arg and Out are separate refs, so the same variable may be passed for In and
                // Out only if the native side allows aliasing.
                return LinxCsApi64.LINX_TimecodeOperation(
                    ref _pTimecodeIn_X,
                    _TimecodeOperation_E,
                    ref _pTimecodeArg_X,
                    ref _pTimecodeOut_X);
            }
            else
            {
                return LinxCsApi32.LINX_TimecodeOperation(
                    ref _pTimecodeIn_X,
                    _TimecodeOperation_E,
                    ref _pTimecodeArg_X,
                    ref _pTimecodeOut_X);
            }

        }

        /// <summary>
        /// Access to database long integer records.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel connection id.</param>
        /// <param name="_SetValue_B">True=write param or Flase=read param.</param>
        /// <param name="_ParamTableId_E">Param table id.</param>
        /// <param name="_ParamId_E">Param id.</param>
        /// <param name="_pValue_U64">Input/Output value of parameter.</param>
        /// <param name="_pToString_c">returned display string</param>
        /// <returns>Error code</returns> 
        public static uint LINX_AccessTableLongIntegerParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref ulong _pValue_U64,
            out string _pToString_c)
        {

            // The Access* family shares one shape: _SetValue_B selects write (true) or read
            // (false), the value travels by ref in both directions, and a display string is
            // returned either way.
            uint rc;

            // Same fixed 4096-character display buffer as LINX_IdToString.
            uint nbMaxChar = 4096;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            rc = LINX_AccessTableLongIntegerParam(
                _pChannelConnectionId,
                _SetValue_B,
                _ParamTableId_E,
                _ParamId_E,
                ref _pValue_U64,
                ref nbMaxChar,
                pString_c);

            _pToString_c = pString_c.ToString();

            return rc;

        }

        private static uint LINX_AccessTableLongIntegerParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref ulong _pValue_U64,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pToString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_AccessTableLongIntegerParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_U64,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTableLongIntegerParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_U64,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }

        }

        /// <summary>
        /// Access to database integer records.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel connection id.</param>
        /// <param name="_SetValue_B">True=write param or Flase=read param.</param>
        /// <param name="_ParamTableId_E">Param table id.</param>
        /// <param name="_ParamId_E">Param id.</param>
        /// <param name="_pToString_c">returned display string</param>
        /// <param name="_pValue_U32">Input/Output value of parameter.</param>
        /// <returns>Error code</returns>     
        public static uint LINX_AccessTableIntegerParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref uint _pValue_U32,
            out string _pToString_c)
        {

            uint rc;

            // Same fixed 4096-character display buffer as LINX_IdToString.
            uint nbMaxChar = 4096;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            rc = LINX_AccessTableIntegerParam(
                _pChannelConnectionId,
                _SetValue_B,
                _ParamTableId_E,
                _ParamId_E,
                ref _pValue_U32,
                ref nbMaxChar,
                pString_c);

            _pToString_c = pString_c.ToString();

            return rc;

        }

        private static uint LINX_AccessTableIntegerParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref uint _pValue_U32,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pToString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_AccessTableIntegerParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_U32,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTableIntegerParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_U32,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }

        }

        /// <summary>
        /// Access to database string (Ascii or Unicode).
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel connection id.</param>
        /// <param name="_SetValue_B">True=write param or Flase=read param.</param>
        /// <param name="_ParamTableId_E">Param table id.</param>
        /// <param name="_ParamId_E">Param id.</param>
        /// <param name="_pWideCharFlag_U32">Unicode flag, 
        /// if True unicode char* value is pass to LINX in pValue_W pointer.     
        /// in Linx input value can only be received in ascii format (display not impacted)        
        /// In Linx Output, return value contains string size to read with Unicode format 
        /// (caller has to free memory).</param>
        /// <param name="_pValue_c">String input value to write.
        /// return returnedValue_c string for Ascii format.</param>
        /// <param name="_pToString_c">returned display string</param>
        /// <returns>Error code</returns>     
        public static uint LINX_AccessTableStringParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref uint _pWideCharFlag_U32,
            ref string _pValue_c,
            out string _pToString_c)
        {

            // String access is done in up to two native calls: an ANSI call first, then a Unicode
            // call if the server reports that the value is wide.
            uint rc;

            uint nbMaxChar = 4096;
            // Seeded with the caller's value so a write sends it; max capacity 4096 bounds the
            // returned value. Passing a null _pValue_c creates an empty builder.
            StringBuilder pReturnString_c = new StringBuilder(_pValue_c, (int)nbMaxChar);
            // Display buffer, fixed at 4096 like the other Access* wrappers.
            StringBuilder pToString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            // Issued first in every case. On return _pWideCharFlag_U32 says whether the stored
            // value is Unicode.
            rc = LINX_AccessTableStringParam(
                _pChannelConnectionId,
                _SetValue_B,
                _ParamTableId_E,
                _ParamId_E,
                ref _pWideCharFlag_U32,
                pReturnString_c,
                ref nbMaxChar,
                pToString_c
            );

            // A non-zero flag means the ANSI result is not usable, so the same request is repeated
            // through the Unicode entry point, reusing both builders and nbMaxChar. Its rc
            // replaces the first one.
            if (_pWideCharFlag_U32 > 0)
            {
                // nbMaxChar may have been changed by the first call through its ref; the second
                // call receives whatever value it now holds.
                rc = LINX_AccessTableStringParamUni(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pWideCharFlag_U32,
                    pReturnString_c,
                    ref nbMaxChar,
                    pToString_c);
            }

            // The value comes from the last call made, so it is the ANSI text when the flag was
            // zero and the Unicode text otherwise.
            _pValue_c = pReturnString_c.ToString();
            _pToString_c = pToString_c.ToString();

            return rc;

        }

        private static uint LINX_AccessTableStringParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref uint _pWideCharFlag_U32,
            StringBuilder _pValue_c,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pToString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_AccessTableStringParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pWideCharFlag_U32,
                    _pValue_c,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTableStringParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pWideCharFlag_U32,
                    _pValue_c,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }

        }

        /// <summary>
        /// Unicode variant of the string call. The LPWStr attribute here has no effect on the
        /// marshalling; what LinxCsApi64/32 declare for their Uni entry point decides how the value
        /// buffer crosses.
        /// </summary>
        private static uint LINX_AccessTableStringParamUni(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref uint _pWideCharFlag_U32,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder _pValue_c,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pToString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_AccessTableStringParamUni(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pWideCharFlag_U32,
                    _pValue_c,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTableStringParamUni(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pWideCharFlag_U32,
                    _pValue_c,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }

        }

        /// <summary>
        /// Access to database Timecode records.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel connection id.</param>
        /// <param name="_SetValue_B">True=write param or Flase=read param.</param>
        /// <param name="_ParamTableId_E">Param Table id.</param>
        /// <param name="_ParamId_E">Param id.</param>
        /// <param name="_pValue_X">Input/Output value of parameter.</param>
        /// <param name="_pToString_c">returned display string</param>
        /// <returns>Error code</returns>  
        public static uint LINX_AccessTableTimecodeParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref LINX_TIMECODE _pValue_X,
            out string _pToString_c)
        {

            uint rc;

            // Same fixed 4096-character display buffer as LINX_IdToString.
            uint nbMaxChar = 4096;
            StringBuilder pToString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            rc = LINX_AccessTableTimecodeParam(
                _pChannelConnectionId,
                _SetValue_B,
                _ParamTableId_E,
                _ParamId_E,
                ref _pValue_X,
                ref nbMaxChar,
                pToString_c);

            _pToString_c = pToString_c.ToString();

            return rc;
        }

        private static uint LINX_AccessTableTimecodeParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref LINX_TIMECODE _pValue_X,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pToString_c
            )
        {
            if (is64bits)
            {
                return LinxCsApi64.LINX_AccessTableTimecodeParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_X,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTableTimecodeParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_X,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }

        }

        /// <summary>
        /// Access to database Id records. 
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel connection id.</param>
        /// <param name="_SetValue_B">True=write param or Flase=read param.</param>
        /// <param name="_ParamTableId_E">Param table id.</param>
        /// <param name="_ParamId_E">Param id.</param>
        /// <param name="_pWideCharFlag_U32">Only valid for UMID that contains a varid: 
        /// Unicode flag, if True unicode char* value is pass to LINX in pValue_W pointer       
        /// In Linx Output, return value contains string size to read with unicode format 
        /// (caller has to free allocation).</param>
        /// <param name="_pValue_X">Input ID to write.</param>
        /// <param name="_pToString_c">returned display string</param>
        /// <returns>Error code</returns> 
        public static uint LINX_AccessTableIdParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref uint _pWideCharFlag_U32,
            ref LINX_ID _pValue_X,
            out string _pToString_c)
        {

            uint rc;

            // Same fixed 4096-character display buffer. _pWideCharFlag_U32 only matters for UMIDs
            // that carry a VarId, per the docs, and unlike the string wrapper no second Unicode
            // call is made here.
            uint nbMaxChar = 4096;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            rc = LINX_AccessTableIdParam(_pChannelConnectionId,
                _SetValue_B,
                _ParamTableId_E,
                _ParamId_E,
                ref _pWideCharFlag_U32,
                ref _pValue_X,
                ref nbMaxChar,
                pString_c);

            _pToString_c = pString_c.ToString();

            return rc;

        }

        private static uint LINX_AccessTableIdParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref uint _pWideCharFlag_U32,
            ref LINX_ID _pValue_X,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pToString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_AccessTableIdParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pWideCharFlag_U32,
                    ref _pValue_X,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTableIdParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pWideCharFlag_U32,
                    ref _pValue_X,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }

        }

        /// <summary>
        /// Access to database Ipaddress records.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel connection id.</param>
        /// <param name="_SetValue_B">True=write param or Flase=read param.</param>
        /// <param name="_ParamTableId_E">Param table id.</param>
        /// <param name="_ParamId_E">Param id.</param>                         
        /// <param name="_pValue_X">Input/Output value of parameter.</param>
        /// <param name="_pToString_c">returned display string</param>
        /// <returns>Error code</returns> 
        public static uint LINX_AccessTableIpAddressParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref LINX_IPADDRESS _pValue_X,
            out string _pToString_c)
        {

            uint rc;

            // Same fixed 4096-character display buffer as LINX_IdToString.
            uint nbMaxChar = 4096;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar, (int)nbMaxChar);

            rc = LINX_AccessTableIpAddressParam(_pChannelConnectionId,
                _SetValue_B,
                _ParamTableId_E,
                _ParamId_E,
                ref _pValue_X,
                ref nbMaxChar,
                pString_c);

            _pToString_c = pString_c.ToString();

            return rc;
        }

        private static uint LINX_AccessTableIpAddressParam(
            IntPtr _pChannelConnectionId,
            bool _SetValue_B,
            LINX_PARAMTABLEID _ParamTableId_E,
            LINX_PARAMID _ParamId_E,
            ref LINX_IPADDRESS _pValue_X,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pToString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_AccessTableIpAddressParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_X,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTableIpAddressParam(
                    _pChannelConnectionId,
                    _SetValue_B,
                    _ParamTableId_E,
                    _ParamId_E,
                    ref _pValue_X,
                    ref _pNbMaxChar_U32,
                    _pToString_c);
            }

        }

        /// <summary>
        /// Get event family depending on input event id.
        /// </summary>
        /// <param name="_EventId_E">Input Event to detect family.</param>
        /// <param name="_pEventFamily_E">returned event family.</param>
        /// <returns>Error code</returns>        
        public static uint LINX_GetEventFamFromEvent(
            LINX_EVENTID _EventId_E,
            ref LINX_EVENT_FAMILY _pEventFamily_E)
        {

            if (is64bits)
            {
                // Pure lookup with no connection; the family groups events for filtering (see
                // LINX_EVENT_FAMILY).
                return LinxCsApi64.LINX_GetEventFamFromEvent(_EventId_E, ref _pEventFamily_E);
            }
            else
            {
                return LinxCsApi32.LINX_GetEventFamFromEvent(_EventId_E, ref _pEventFamily_E);
            }

        }

        /// <summary>
        /// Convert input server play ports value in shared Linx channel values. 
        /// </summary>
        /// <param name="_NbSpipPorts_U32">Number of Physical play ports to translate.</param>
        /// <param name="_pPlayRecRights_X">Physical play ports to be translated.</param>
        /// <param name="_pNbChannels_U32">Number of Linx channel found for input Play ports.</param>
        /// <param name="_pChannelsConfig_X">Linx channel values.</param>
        /// <returns>Error code</returns>        
        public static uint LINX_ConvertPlRecRightsToChInfo(
            uint _NbSpipPorts_U32,
            LINX_SERVERPLAYRECRIGHT[] _pPlayRecRights_X,
            ref uint _pNbChannels_U32,
            [In][Out] LINX_CHANNELS_CONFIG[] _pChannelsConfig_X)
        {

            if (is64bits)
            {
                // _NbSpipPorts_U32 must not exceed _pPlayRecRights_X.Length. The output array is
                // [In][Out], so the caller pre-allocates it and the native side fills it, writing
                // the count into _pNbChannels_U32.
                return LinxCsApi64.LINX_ConvertPlRecRightsToChInfo(
                    _NbSpipPorts_U32,
                    _pPlayRecRights_X,
                    ref _pNbChannels_U32,
                    _pChannelsConfig_X);
            }
            else
            {
                return LinxCsApi32.LINX_ConvertPlRecRightsToChInfo(
                    _NbSpipPorts_U32,
                    _pPlayRecRights_X,
                    ref _pNbChannels_U32,
                    _pChannelsConfig_X);
            }

        }

        /// <summary>
        /// Get Play info from play information event.
        /// </summary>
        /// <param name="_pEvent_X">Event that contains play info.</param>
        /// <param name="_pInfoPlay_X">returned play info.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetInfoPlayFromEvent(
            ref LINX_EVENT _pEvent_X,
            ref LINX_INFOPLAY _pInfoPlay_X)
        {

            if (is64bits)
            {
                // The event must be an info-play event (LINX_EVENTID_INFOPLAY); the native side
                // decodes the payload out of the event structure.
                return LinxCsApi64.LINX_GetInfoPlayFromEvent(
                    ref _pEvent_X,
                    ref _pInfoPlay_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetInfoPlayFromEvent(
                    ref _pEvent_X,
                    ref _pInfoPlay_X);
            }

        }

        /// <summary>
        /// Get Rec info from Rec information event.
        /// </summary>
        /// <param name="_pEvent_X">Event that contains rec info.</param>
        /// <param name="_pInfoRec_X">returned rec info.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetInfoRecFromEvent(
            ref LINX_EVENT _pEvent_X,
            ref LINX_INFOREC _pInfoRec_X)
        {

            if (is64bits)
            {
                // The event must be an info-rec event (LINX_EVENTID_INFOREC).
                return LinxCsApi64.LINX_GetInfoRecFromEvent(
                    ref _pEvent_X,
                    ref _pInfoRec_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetInfoRecFromEvent(
                    ref _pEvent_X,
                    ref _pInfoRec_X);
            }

        }

        /// <summary>
        /// Get Ltc info from Ltc information event.
        /// </summary>
        /// <param name="_pEvent_X">Event that contains Ltc info.</param>
        /// <param name="_pInfoLtc_X">returned Ltc info.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetInfoLtcFromEvent(
            ref LINX_EVENT _pEvent_X,
            ref LINX_INFOLTC _pInfoLtc_X)
        {

            if (is64bits)
            {
                // The event must be an info-LTC event (LINX_EVENTID_INFOLTC).
                return LinxCsApi64.LINX_GetInfoLtcFromEvent(
                    ref _pEvent_X,
                    ref _pInfoLtc_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetInfoLtcFromEvent(
                    ref _pEvent_X,
                    ref _pInfoLtc_X);
            }

        }

        /// <summary>
        /// Get play and recorders rights from event.
        /// </summary>
        /// <param name="_pEvent_X">Event that contains play and rec rights.</param>
        /// <param name="_pNbPhysicalPorts_U32">returned number of physical rec and play ports</param>
        /// <param name="_pPlayRecRights_X">returned play and rec rights</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetPlayRecRightsFromEvent(
            ref LINX_EVENT _pEvent_X,
            ref uint _pNbPhysicalPorts_U32,
            [In][Out] LINX_SERVERPLAYRECRIGHT[] _pPlayRecRights_X)
        {

            if (is64bits)
            {
                // The [In][Out] array is pre-allocated by the caller and filled in place;
                // _pNbPhysicalPorts_U32 returns how many entries are valid.
                return LinxCsApi64.LINX_GetPlayRecRightsFromEvent(
                    ref _pEvent_X,
                    ref _pNbPhysicalPorts_U32,
                    _pPlayRecRights_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetPlayRecRightsFromEvent(
                    ref _pEvent_X,
                    ref _pNbPhysicalPorts_U32,
                    _pPlayRecRights_X);
            }

        }

        /// <summary>
        /// Open a Linx session with a SPIP server.
        /// </summary>
        /// <param name="_pTargetIp_X">Ip Address of SPIP server.</param>
        /// <param name="_ppConnectionId">returned Pointer on session to reference.</param>
        /// <returns>Error code</returns>
        public static uint LINX_IpConnect(
            ref LINX_IPADDRESS _pTargetIp_X,
            ref IntPtr _ppConnectionId)
        {

            if (is64bits)
            {
                // On success _ppConnectionId holds a native handle that must later go to
                // LINX_IpDisconnect; it is an opaque IntPtr and must not be dereferenced.
                return LinxCsApi64.LINX_IpConnect(ref _pTargetIp_X, ref _ppConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_IpConnect(ref _pTargetIp_X, ref _ppConnectionId);
            }

        }

        /// <summary>
        /// Close a Linx session with a SPIP server.
        /// </summary>
        /// <param name="_pConnectionId">Linx connection id to close.</param>
        /// <returns>Error code</returns>
        public static uint LINX_IpDisconnect(
            IntPtr _pConnectionId)
        {

            if (is64bits)
            {
                // After this the connection handle and any channel handle opened through it are no
                // longer valid.
                return LinxCsApi64.LINX_IpDisconnect(_pConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_IpDisconnect(_pConnectionId);
            }

        }

        /// <summary>
        /// Send a command and wait for answer.
        /// </summary>
        /// <param name="_pConnectionId">Connection id.</param>
        /// <param name="_TimeOut_U32">Reply timeout progress bar will be updated at this rate.</param>
        /// <param name="_Cmd_E">Command id.</param>
        /// <param name="_NbArg_U32">Number of argument to pArg_U32.</param>
        /// <param name="_pArg_U32">Argument for this command.</param>
        /// <param name="_pPayloadSize_U32">Input size of _pPayload_U8, 
        /// and return number of byte returned in _pPayload_U8.</param>
        /// <param name="_pPayload_U8">Return buffer with header and body 
        /// return _pPayloadSize_U32 with number of byte.</param>
        /// <returns>Error code</returns>
        public static uint LINX_MakeCommandTransaction(
            IntPtr _pConnectionId,
            uint _TimeOut_U32,
            LINX_CMDID _Cmd_E,
            uint _NbArg_U32,
            uint[] _pArg_U32,
            ref uint _pPayloadSize_U32,
            byte[] _pPayload_U8)
        {

            if (is64bits)
            {
                // _NbArg_U32 entries are read from _pArg_U32, and _pPayload_U8 must be at least
                // _pPayloadSize_U32 bytes. On return the size holds the number of bytes actually
                // written.
                return LinxCsApi64.LINX_MakeCommandTransaction(
                    _pConnectionId,
                    _TimeOut_U32,
                    _Cmd_E,
                    _NbArg_U32,
                    _pArg_U32,
                    ref _pPayloadSize_U32,
                    _pPayload_U8);
            }
            else
            {
                return LinxCsApi32.LINX_MakeCommandTransaction(
                    _pConnectionId,
                    _TimeOut_U32,
                    _Cmd_E,
                    _NbArg_U32,
                    _pArg_U32,
                    ref _pPayloadSize_U32,
                    _pPayload_U8);
            }

        }

        /// <summary>
        /// Opens and configure a Linx session with SPIP server for input _DspId_E.
        /// </summary>
        /// <param name="_pConnectionId">Handle to Linx ip connection.</param>
        /// <param name="_pTargetIp_X">IP Address of SPIP server to connect (ex command 2000:127.0.0.1:20000 for ip connection).</param>
        /// <param name="_DspId_E">DSP Port to open.</param>
        /// <param name="_SpipProtocol_E">Protocol to connect for input _DspId_E.</param>
        /// <param name="_ppSpipConnectionId">returned pointer on this connection.</param>
        /// <returns>Error code</returns>
        public static uint LINX_ConnectDspPort(
            IntPtr _pConnectionId,
            ref LINX_IPADDRESS _pTargetIp_X,
            LINX_SPIPPORT _DspId_E,
            LINX_SPIPPROTOCOL _SpipProtocol_E,
            ref IntPtr _ppSpipConnectionId)
        {

            if (is64bits)
            {
                // The returned _ppSpipConnectionId is the handle for
                // Read/Write/Purge/DisconnectDspPort and LINX_MakeSpipTransaction.
                return LinxCsApi64.LINX_ConnectDspPort(
                    _pConnectionId,
                    ref _pTargetIp_X,
                    _DspId_E,
                    _SpipProtocol_E,
                    ref _ppSpipConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_ConnectDspPort(
                    _pConnectionId,
                    ref _pTargetIp_X,
                    _DspId_E,
                    _SpipProtocol_E,
                    ref _ppSpipConnectionId);
            }

        }

        /// <summary>
        /// Read buffer on opened spip dsp port.
        /// </summary>
        /// <param name="_pSpipConnectionId">connection id from LINX_ConnectDspPort.</param>
        /// <param name="_pNbToRead_U32">Input, allocated size of pBuffer;
        /// return, Number of byte actually read in _pBuffer_U8.</param>
        /// <param name="_pBuffer_U8">Input for allocated buffer to fill with spip 
        /// characters and length corresponding to _pNbToRead_U32. </param>
        /// <returns>Error code</returns>
        public static uint LINX_ReadDspPort(
            IntPtr _pSpipConnectionId,
            ref uint _pNbToRead_U32,
            byte[] _pBuffer_U8)
        {

            if (is64bits)
            {
                // In: capacity of _pBuffer_U8. Out: bytes read. Pass the array length, or less, as
                // the input value.
                return LinxCsApi64.LINX_ReadDspPort(
                    _pSpipConnectionId,
                    ref _pNbToRead_U32,
                    _pBuffer_U8);
            }
            else
            {
                return LinxCsApi32.LINX_ReadDspPort(
                    _pSpipConnectionId,
                    ref _pNbToRead_U32,
                    _pBuffer_U8);
            }

        }

        /// <summary>
        /// Write buffer on opened spip dsp port.
        /// </summary>
        /// <param name="_pSpipConnectionId">connection id from LINX_ConnectDspPort.</param>
        /// <param name="_NbToWrite_U32">Number of byte to write in _pBuffer_U8.</param>
        /// <param name="_pBuffer_U8">Buffer to write on connection.</param>
        /// <returns>Error code</returns>
        public static uint LINX_WriteDspPort(
            IntPtr _pSpipConnectionId,
            uint _NbToWrite_U32,
            byte[] _pBuffer_U8)
        {

            if (is64bits)
            {
                // _NbToWrite_U32 must not exceed _pBuffer_U8.Length, because only a pointer
                // crosses.
                return LinxCsApi64.LINX_WriteDspPort(
                    _pSpipConnectionId,
                    _NbToWrite_U32,
                    _pBuffer_U8);
            }
            else
            {
                return LinxCsApi32.LINX_WriteDspPort(
                    _pSpipConnectionId,
                    _NbToWrite_U32,
                    _pBuffer_U8);
            }

        }

        /// <summary>
        /// Purge current buffers on opened spip dsp port.
        /// </summary>
        /// <param name="_pSpipConnectionId">connection id from LINX_ConnectDspPort.</param>
        /// <returns>Error code</returns>
        public static uint LINX_PurgeDspPort(
            IntPtr _pSpipConnectionId)
        {

            if (is64bits)
            {
                // Discards the current buffered data on the port.
                return LinxCsApi64.LINX_PurgeDspPort(_pSpipConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_PurgeDspPort(_pSpipConnectionId);
            }

        }

        /// <summary>
        /// Close opened spip dsp port.
        /// </summary>
        /// <param name="_pSpipConnectionId">Connection to close.</param>
        /// <returns>Error code</returns>
        public static uint LINX_DisconnectDspPort(
            IntPtr _pSpipConnectionId)
        {

            if (is64bits)
            {
                // Closes the handle from LINX_ConnectDspPort; do not use it afterwards.
                return LinxCsApi64.LINX_DisconnectDspPort(_pSpipConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_DisconnectDspPort(_pSpipConnectionId);
            }


        }

        /// <summary>
        /// Retrieve available configuration of server.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pNbValidConfig_U32">Input, number of entries in _pListOfConfig_X;
        /// returned number of available configuration.</param>
        /// <param name="_pListOfConfig_X">returned list of available configuration.</param>
        /// <returns>Error code</returns>   
        public static uint LINX_GetListOfConfig(
            IntPtr _pChannelConnectionId,
            ref uint _pNbValidConfig_U32,
            ref LINX_SERVERCONFIGINFO[] _pListOfConfig_X)
        {

            // The element size comes from the Pack=1 layout, so it matches the native structure
            // only if LINX_SERVERCONFIGINFO keeps the same field order and sizes. The caller's
            // array must have at least one element, or indexing [0] throws.
            int configSize = Marshal.SizeOf(_pListOfConfig_X[0]);
            // Space for as many entries as the caller says the array holds. For example, with 16
            // entries of 68 bytes (4 + 32 + 7*4) this is 1088 bytes.
            int totalConfigSize = configSize * (int)_pNbValidConfig_U32;
            // A native-side block is used instead of the managed array because the native call
            // fills a contiguous C array of structures; the block is released below.
            IntPtr pResult = Marshal.AllocHGlobal(totalConfigSize);

            // In: capacity in entries. Out: number of configurations actually written. The array
            // must have at least the input count of elements, since results are copied back into
            // it.
            uint rc = LINX_GetListOfConfig(
                _pChannelConnectionId,
                ref _pNbValidConfig_U32,
                pResult);

            // Copying happens only on success; on error the caller's array is left untouched.
            if (rc == BOFERR_NO_ERROR)
            {

                IntPtr ressourceList = pResult;

                // The loop stops at the returned count, so array slots beyond it keep their old
                // contents.
                for (uint cmptConfig = 0; cmptConfig < _pNbValidConfig_U32; cmptConfig++)
                {
                    // Each structure is copied out field by field, which also turns the fixed-size
                    // name into a managed string.
                    _pListOfConfig_X[cmptConfig] =
                        (LINX_SERVERCONFIGINFO)Marshal.PtrToStructure(
                            ressourceList,
                            typeof(LINX_SERVERCONFIGINFO));

                    // Steps by the packed size computed above; a different stride would misread
                    // every entry after the first.
                    ressourceList = IntPtr.Add(ressourceList, configSize);
                }

            }

            // Released after the copy. The managed array holds independent copies, so nothing
            // points into this block afterwards.
            Marshal.FreeHGlobal(pResult);

            return rc;
        }

        private static uint LINX_GetListOfConfig(
            IntPtr _pChannelConnectionId,
            ref uint _pNbValidConfig_U32,
            IntPtr _pListOfConfig_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetListOfConfig(
                    _pChannelConnectionId,
                    ref _pNbValidConfig_U32,
                    _pListOfConfig_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetListOfConfig(
                    _pChannelConnectionId,
                    ref _pNbValidConfig_U32,
                    _pListOfConfig_X);
            }

        }

        /// <summary>
        /// Get index of current config in the list of available configuration.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pCurrentConfigIndex_U32">returned index of current config in the _pListOfConfig_X table (as given to LINX_GetListOfConfig)</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetCurrentConfig(
            IntPtr _pChannelConnectionId,
            ref uint _pCurrentConfigIndex_U32)
        {

            if (is64bits)
            {
                // The returned index refers to the order of the list returned by
                // LINX_GetListOfConfig.
                return LinxCsApi64.LINX_GetCurrentConfig(
                    _pChannelConnectionId,
                    ref _pCurrentConfigIndex_U32);
            }
            else
            {
                return LinxCsApi32.LINX_GetCurrentConfig(
                    _pChannelConnectionId,
                    ref _pCurrentConfigIndex_U32);
            }

        }

        /// <summary>
        /// Specify Default Config used on Server Reset.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pConfig_X">Configuration to be set as default.</param>
        /// <returns>Error code</returns>
        public static uint LINX_DefineDefaultConfig(
            IntPtr _pChannelConnectionId,
            ref LINX_SERVERCONFIGINFO _pConfig_X)
        {

            if (is64bits)
            {
                // Only records which configuration the server uses on its next reset;
                // LINX_ApplyDefaultConfig triggers it.
                return LinxCsApi64.LINX_DefineDefaultConfig(
                    _pChannelConnectionId,
                    ref _pConfig_X);
            }
            else
            {
                return LinxCsApi32.LINX_DefineDefaultConfig(
                    _pChannelConnectionId,
                    ref _pConfig_X);
            }

        }

        /// <summary>
        /// Apply the default config set by the default config command.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <returns>Error code</returns>
        public static uint LINX_ApplyDefaultConfig(
            IntPtr _pChannelConnectionId)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_ApplyDefaultConfig(_pChannelConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_ApplyDefaultConfig(_pChannelConnectionId);
            }

        }

        /// <summary>
        /// Get extended server configuration.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pConfig_X">returned extended config.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetCurrentConfigEx(
            IntPtr _pChannelConnectionId,
            ref LINX_SERVERCONFIGINFOEX _pConfig_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetCurrentConfigEx(
                    _pChannelConnectionId,
                    ref _pConfig_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetCurrentConfigEx(
                    _pChannelConnectionId,
                    ref _pConfig_X);
            }

        }

        /// <summary>
        /// Discover server(s) on the network. Shall connect after without reset.
        /// </summary>
        /// <param name="_pNbXtDetected_U32">Input, number of entries in _pListOfXt_X;
        /// returned number of response in pListOfXt_X</param>
        /// <param name="_pListOfXt_X">returned info on servers 
        /// (ip address of one non-multicast interface and server serial number).</param>
        /// <returns>Error code</returns>     
        public static uint LINX_DiscoverServer(
            ref uint _pNbXtDetected_U32,
            ref LINX_SERVERINFO[] _pListOfXt_X)
        {
            // Same marshalling scheme as LINX_GetListOfConfig: packed element size, caller-sized
            // native block, copy back and free. The array must have at least one element.
            int unitSize = Marshal.SizeOf(_pListOfXt_X[0]);
            // For example, a caller array of 10 entries reserves 10 * unitSize bytes; the native
            // side may report fewer servers than that.
            int listSizeInBytes = unitSize * (int)_pNbXtDetected_U32;
            IntPtr listPtr = Marshal.AllocHGlobal(listSizeInBytes);

            // In: capacity. Out: number of servers that answered.
            uint rc = LINX_DiscoverServer(ref _pNbXtDetected_U32, listPtr);

            if (rc == BOFERR_NO_ERROR)
            {
                IntPtr itrElem = listPtr;

                // Only the returned count is copied; remaining array slots keep their old values.
                for (uint cmptServ = 0; cmptServ < _pNbXtDetected_U32; cmptServ++)
                {
                    _pListOfXt_X[cmptServ] =
                        (LINX_SERVERINFO)Marshal.PtrToStructure(
                            itrElem,
                            typeof(LINX_SERVERINFO));

                    itrElem = IntPtr.Add(itrElem, unitSize);
                }
            }

            // Freed after copying, and also when rc is an error, since the block was allocated
            // before the call.
            Marshal.FreeHGlobal(listPtr);

            return rc;
        }

        private static uint LINX_DiscoverServer(
            ref uint _pNbXtDetected_U32,
            IntPtr _pListOfXt_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_DiscoverServer(ref _pNbXtDetected_U32, _pListOfXt_X);
            }
            else
            {
                return LinxCsApi32.LINX_DiscoverServer(ref _pNbXtDetected_U32, _pListOfXt_X);
            }

        }

        /// <summary>
        /// Manage link with Server: new link if does not exist, otherwise just update time variables.
        /// </summary>
        /// <param name="_ppConnectionId">connection id to maintain up.</param>
        /// <returns>Error code</returns>      
        public static uint LINX_KeepAlive(
            IntPtr _ppConnectionId)
        {

            if (is64bits)
            {
                // Despite the pp prefix, this takes the handle by value; the native side maintains
                // the link behind it.
                return LinxCsApi64.LINX_KeepAlive(_ppConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_KeepAlive(_ppConnectionId);
            }

        }

        /// <summary>
        /// Get Linx Config from Server.
        /// </summary>     
        /// <param name="_pConnectionId">Connection id from LINX_IpConnect.</param>
        /// <param name="_pXtServerParam_X">Parameters returned for this X-Plug.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetServerParameters(
            IntPtr _pConnectionId,
            ref LINX_SERVERPARAM _pXtServerParam_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetServerParameters(
                    _pConnectionId,
                    ref _pXtServerParam_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetServerParameters(
                    _pConnectionId,
                    ref _pXtServerParam_X);
            }

        }

        /// <summary>
        /// Open a Linx communication data stream.
        /// </summary>
        /// <param name="_pConnectionId">Handle to Linx ip connection.</param>
        /// <param name="_Channel_E">Channel Id electric.</param>
        /// <param name="_pDspId_E">Dsp id of the Linx channel, depends on configuration
        /// (0 to 5 @ 20000 to 20005) or 6@30000 for LINXCHANNEL_DATABASE or
        /// 7@40000 for management.
        /// return the used physical electrical based on input channel.</param>
        /// <param name="_pNotifyCallback">Callback used to receive asynch physical channel events.</param>
        /// <param name="_pNotifyUserArg">User argument of event callback used for optional user data.</param>
        /// <param name="_ppChannelConnectionId">returned pointer on this connection.</param>
        /// <returns>Error code</returns>
        public static uint LINX_OpenPhysicalChannel(
            IntPtr _pConnectionId,
            LINX_PHYSICAL_CHANNEL _Channel_E,
            ref LINX_SPIPPORT _pDspId_E,
            LINX_EVENT_CALLBACK _pNotifyCallback,
            IntPtr _pNotifyUserArg,
            ref IntPtr _ppChannelConnectionId)
        {

            if (is64bits)
            {
                // The callback delegate is handed to native code as a function pointer. The caller
                // must keep a reference to the delegate alive while the channel is open, or the
                // garbage collector may collect it while native code still calls it.
                return LinxCsApi64.LINX_OpenPhysicalChannel(
                    _pConnectionId,
                    _Channel_E,
                    ref _pDspId_E,
                    _pNotifyCallback,
                    _pNotifyUserArg,
                    ref _ppChannelConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_OpenPhysicalChannel(
                    _pConnectionId,
                    _Channel_E,
                    ref _pDspId_E,
                    _pNotifyCallback,
                    _pNotifyUserArg,
                    ref _ppChannelConnectionId);
            }

        }

        /// <summary>
        /// Check if physical channel is open and connected to server.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_DspId_E">DSP Port to Analyse.</param>
        /// <returns>Error code</returns>
        public static uint LINX_IsChannelOnline
            (IntPtr _pChannelConnectionId,
            LINX_SPIPPORT _DspId_E)
        {

            if (is64bits)
            {
                // Reports channel status through the return code; BOFERR_NO_ERROR means online.
                return LinxCsApi64.LINX_IsChannelOnline(
                    _pChannelConnectionId,
                    _DspId_E);
            }
            else
            {
                return LinxCsApi32.LINX_IsChannelOnline(
                    _pChannelConnectionId,
                    _DspId_E);
            }

        }

        /// <summary>
        /// Close Linx physical session.
        /// </summary>
        /// <param name="_pChannelConnectionId">Handle to Linx physical channel to close.</param>
        /// <returns>Error code</returns>
        public static uint LINX_ClosePhysicalChannel
            (IntPtr _pChannelConnectionId)
        {

            if (is64bits)
            {
                // Closes the channel handle. Event callbacks for it should not be expected
                // afterwards.
                return LinxCsApi64.LINX_ClosePhysicalChannel(_pChannelConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_ClosePhysicalChannel(_pChannelConnectionId);
            }

        }

        /// <summary>
        /// Retrieve server capacity and other informations regarding server.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pPhysicalChannelState_X">returned state of physical channel.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetPhysicalChannelState(
            IntPtr _pChannelConnectionId,
            ref LINX_PHYSICALCHANNEL_STATE _pPhysicalChannelState_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetPhysicalChannelState(
                    _pChannelConnectionId,
                    ref _pPhysicalChannelState_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetPhysicalChannelState(
                    _pChannelConnectionId,
                    ref _pPhysicalChannelState_X);
            }

        }

        /// <summary>
        /// Get Statistic state on Linx physical channel.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pChannelStat_X">returned statistics for current channel.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetChannelStatistics(
            IntPtr _pChannelConnectionId,
            ref LINX_CHANNEL_STATISTICS _pChannelStat_X)
        {

            if (is64bits)
            {
                // Counters are cumulative for the channel; LastNackError and LastNack1Error hold
                // the most recent NACK codes (see the NACK tables above).
                return LinxCsApi64.LINX_GetChannelStatistics(
                    _pChannelConnectionId,
                    ref _pChannelStat_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetChannelStatistics(
                    _pChannelConnectionId,
                    ref _pChannelStat_X);
            }

        }

        /// <summary>
        /// Retrieve current LTC input.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pTcInSrc_X">returned current LTC.</param>
        /// <returns>Error code</returns>        
        public static uint LINX_GetServerLtcInput(
            IntPtr _pChannelConnectionId,
            ref LINX_TIMECODE _pTcInSrc_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetServerLtcInput(
                    _pChannelConnectionId,
                    ref _pTcInSrc_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetServerLtcInput(
                    _pChannelConnectionId,
                    ref _pTcInSrc_X);
            }

        }

        /// <summary>
        /// Retrieve server capacity and other informations regarding server.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pCapacityInField_U32">returned number of available record field in database.</param>
        /// <param name="_pPercentageCapacity_U32">returned remaining percentage.</param>
        /// <returns>Error code</returns>   
        public static uint LINX_GetServerCapacity(
            IntPtr _pChannelConnectionId,
            ref uint _pCapacityInField_U32,
            ref uint _pPercentageCapacity_U32)
        {

            if (is64bits)
            {
                // _pPercentageCapacity_U32 is the remaining percentage, not the used one.
                return LinxCsApi64.LINX_GetServerCapacity(
                    _pChannelConnectionId,
                    ref _pCapacityInField_U32,
                    ref _pPercentageCapacity_U32);
            }
            else
            {
                return LinxCsApi32.LINX_GetServerCapacity(
                    _pChannelConnectionId,
                    ref _pCapacityInField_U32,
                    ref _pPercentageCapacity_U32);
            }

        }

        /// <summary>
        /// Start an asynch request to push a clip to another machine.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pClipIdSrc_X">Clip Id source to downloadClip to _pIpTgt_X.</param>
        /// <param name="_pClipIdDst_X">Target Id on the _pIpTgt_X.</param>
        /// <param name="_pIpTgt_X">IP Address to downloadClip source clip.</param>
        /// <param name="_CopyShort_B">If true, only execute a copy of min(shortin, shortout) 
        /// from start of source clip else download full clip.</param>
        /// <param name="_pTicket_U32">Returned ticket to identify async transaction.</param>
        /// <returns>Error code</returns>
        public static uint LINX_PushClip(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pClipIdSrc_X,
            ref LINX_ID _pClipIdDst_X,
            ref LINX_IPADDRESS _pIpTgt_X,
            bool _CopyShort_B,
            ref uint _pTicket_U32)
        {

            if (is64bits)
            {
                // Asynchronous: success only means the request was accepted. Progress is read
                // later by ticket through LINX_PushClipInfo.
                return LinxCsApi64.LINX_PushClip(
                    _pChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pClipIdDst_X,
                    ref _pIpTgt_X,
                    _CopyShort_B,
                    ref _pTicket_U32);
            }
            else
            {
                return LinxCsApi32.LINX_PushClip(
                    _pChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pClipIdDst_X,
                    ref _pIpTgt_X,
                    _CopyShort_B,
                    ref _pTicket_U32);
            }

        }

        /// <summary>
        /// Access to downloadClip progression.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_Ticket_U32">Ticket previously got from LINX_PushClip.</param>
        /// <param name="_pPushClipInfo_X">returned info regarding current ticket.</param>
        /// <returns>Error code</returns>
        public static uint LINX_PushClipInfo(
            IntPtr _pChannelConnectionId,
            uint _Ticket_U32,
            ref LINX_PUSHCLIPINFO _pPushClipInfo_X)
        {

            if (is64bits)
            {
                // The ticket must come from a previous LINX_PushClip call.
                return LinxCsApi64.LINX_PushClipInfo(
                    _pChannelConnectionId,
                    _Ticket_U32,
                    ref _pPushClipInfo_X);
            }
            else
            {
                return LinxCsApi32.LINX_PushClipInfo(
                    _pChannelConnectionId,
                    _Ticket_U32,
                    ref _pPushClipInfo_X);
            }

        }

        /// <summary>
        /// Access to D and P progression.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pNbInfo_U32">returned number of pushClipInfo character * in pPushClipInfo_X.</param>
        /// <param name="_pPushClipInfo_X">returned list of pushcliptable.</param>
        /// <returns>Error code</returns>
        public static uint LINX_PushAllClipInfo(
            IntPtr _pChannelConnectionId,
            ref uint _pNbInfo_U32,
            ref LINX_PUSHCLIPINFO[] _pPushClipInfo_X)
        {

            if (is64bits)
            {
                // Passes a ref to a managed array straight through, so how it crosses is decided
                // by the LinxCsApi64/32 declaration; this wrapper does not copy through a native
                // block the way LINX_GetListOfConfig does.
                return LinxCsApi64.LINX_PushAllClipInfo(
                    _pChannelConnectionId,
                    ref _pNbInfo_U32,
                    ref _pPushClipInfo_X);
            }
            else
            {
                return LinxCsApi32.LINX_PushAllClipInfo(
                    _pChannelConnectionId,
                    ref _pNbInfo_U32,
                    ref _pPushClipInfo_X);
            }

        }

        /// <summary>
        /// Copy all or part of source clip in destination clip.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pClipIdSrc_X">Source clip ID to copy.</param>
        /// <param name="_pTcInSrc_X">Source clip timecode In.</param>
        /// <param name="_pTcOutSrc_X">Source clip timecode Out.</param>
        /// <param name="_pClipIdDst_X">Destination clip ID.</param>
        /// <param name="_pTcInDst_X">Destination clip timecode In.</param>
        /// <returns>Error code</returns>
        public static uint LINX_CopyClip(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pClipIdSrc_X,
            ref LINX_TIMECODE _pTcInSrc_X,
            ref LINX_TIMECODE _pTcOutSrc_X,
            ref LINX_ID _pClipIdDst_X,
            ref LINX_TIMECODE _pTcInDst_X)
        {

            if (is64bits)
            {
                // Timecodes are passed by ref because the native API takes pointers. Values are
                // not validated here; an out point before the in point is refused by the server
                // (see NACK_BAD_RANGE).
                return LinxCsApi64.LINX_CopyClip(
                    _pChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pTcInSrc_X,
                    ref _pTcOutSrc_X,
                    ref _pClipIdDst_X,
                    ref _pTcInDst_X);
            }
            else
            {
                return LinxCsApi32.LINX_CopyClip(
                    _pChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pTcInSrc_X,
                    ref _pTcOutSrc_X,
                    ref _pClipIdDst_X,
                    ref _pTcInDst_X);
            }

        }

        /// <summary>
        /// Create a clip from internal source clip based on timecode In/Out in.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pClipIdSrc_X">Source clip ID to create from source clip.</param>
        /// <param name="_pTcInSrc_X">Source clip timecode In.</param>
        /// <param name="_pTcOutSrc_X">Source clip timecode Out.</param>
        /// <param name="_pClipIdDst_X">Destination clip ID.</param>
        /// <param name="_pTcInDst_X">Destination clip timecode In.</param>
        /// <returns>Error code</returns>   
        public static uint LINX_CreateClip(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pClipIdSrc_X,
            ref LINX_TIMECODE _pTcInSrc_X,
            ref LINX_TIMECODE _pTcOutSrc_X,
            ref LINX_ID _pClipIdDst_X,
            ref LINX_TIMECODE _pTcInDst_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_CreateClip(
                    _pChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pTcInSrc_X,
                    ref _pTcOutSrc_X,
                    ref _pClipIdDst_X,
                    ref _pTcInDst_X);
            }
            else
            {
                return LinxCsApi32.LINX_CreateClip(
                    _pChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pTcInSrc_X,
                    ref _pTcOutSrc_X,
                    ref _pClipIdDst_X,
                    ref _pTcInDst_X);
            }

        }

        /// <summary>
        /// Remove clip from database.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pClipId_X">Clip ID to remove from current server.</param>
        /// <returns>Error code</returns>        
        public static uint LINX_DeleteClip(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pClipId_X)
        {

            if (is64bits)
            {
                // Protected clips and clips being recorded are refused by the server
                // (NACK_IDPROTECTED, NACK_STILLRECORDING).
                return LinxCsApi64.LINX_DeleteClip(
                    _pChannelConnectionId,
                    ref _pClipId_X);
            }
            else
            {
                return LinxCsApi32.LINX_DeleteClip(
                    _pChannelConnectionId,
                    ref _pClipId_X);
            }

        }

        /// <summary>
        /// Stop pending record with growing function for a given clip.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pClipId_X">Clip Id to stop recording.</param>
        /// <param name="_pTcOutDst_X">Timecode out.</param>
        /// <returns>Error code</returns>      
        public static uint LINX_StopClipCreation(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pClipId_X,
            ref LINX_TIMECODE _pTcOutDst_X)
        {

            if (is64bits)
            {
                // Ends a growing recording at _pTcOutDst_X.
                return LinxCsApi64.LINX_StopClipCreation(
                    _pChannelConnectionId,
                    ref _pClipId_X,
                    ref _pTcOutDst_X);
            }
            else
            {
                return LinxCsApi32.LINX_StopClipCreation(
                    _pChannelConnectionId,
                    ref _pClipId_X,
                    ref _pTcOutDst_X);
            }

        }

        /// <summary>
        /// Set protect flag on clip.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pClipId_X">Clip Id to protect or unprotect.</param>
        /// <param name="_Protected_B">flag set=true = protected.</param>
        /// <returns>Error code</returns>       
        public static uint LINX_SetClipProtectFlag(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pClipId_X,
            bool _Protected_B)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_SetClipProtectFlag(
                    _pChannelConnectionId,
                    ref _pClipId_X,
                    _Protected_B);
            }
            else
            {
                return LinxCsApi32.LINX_SetClipProtectFlag(
                    _pChannelConnectionId,
                    ref _pClipId_X,
                    _Protected_B);
            }

        }

        /// <summary>
        /// Set Linx options.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_Option_E">Option to configure.</param>
        /// <param name="_Flag_U32">TRUE=Enable FALSE=Disable.</param>
        /// <param name="_Value_U32">Value of option.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetOption(
            IntPtr _pChannelConnectionId,
            LINX_OPTION _Option_E,
            uint _Flag_U32,
            uint _Value_U32)
        {

            if (is64bits)
            {
                // _Flag_U32 enables or disables the option, and _Value_U32 is read only when it is
                // enabled.
                return LinxCsApi64.LINX_SetOption(
                    _pChannelConnectionId,
                    _Option_E,
                    _Flag_U32,
                    _Value_U32);
            }
            else
            {
                return LinxCsApi32.LINX_SetOption(
                    _pChannelConnectionId,
                    _Option_E,
                    _Flag_U32,
                    _Value_U32);
            }

        }

        /// <summary>
        /// Set archive status of Clip.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pClipId_X">Clip Id on which to set archive status</param>
        /// <param name="_pArchiveValues_X">Archive status to set, field member logic is :
        ///  XSetClip | XSetIntra | XSetAux | XSetLowRes = enable (0 or 1).
        ///  all clip archive status flags are mutually exclusive (bit 0 = XSetClip acts also for Intra/Aux/LowRes) 
        /// Type Archive bits = XSetClip | XSetIntra | XSetAux | XSetLowRes     
        ///  all XArchToBeArch...ArchByAnyXFILE flags are mutually exclusive   
        /// Type Archive flags = XArchToBeArch or XArchArchived or XArchArchivedByAnyXFILE </param>
        /// <returns>Error code</returns>
        public static uint LINX_SetArchiveStatus(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pClipId_X,
            ref LINX_CLIP_ARCHIVE_VALUES _pArchiveValues_X)
        {

            if (is64bits)
            {
                // The archive flags must be mutually exclusive, as the param docs state; this
                // wrapper passes them unchanged.
                return LinxCsApi64.LINX_SetArchiveStatus(
                    _pChannelConnectionId,
                    ref _pClipId_X,
                    ref _pArchiveValues_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetArchiveStatus(
                    _pChannelConnectionId,
                    ref _pClipId_X,
                    ref _pArchiveValues_X);
            }

        }

        /// <summary>
        /// Start polling for play information on a given channel.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_Channel_E">Server logical Channel to update polling period depending on input time.</param>
        /// <param name="_pInfoPlay_X">Update polling period for play info.</param>
        /// <returns>Error code</returns>
        public static uint LINX_StartInfoPlaySession(
            IntPtr _pChannelConnectionId,
            LINX_LOGICAL_CHANNEL _Channel_E,
            ref LINX_INFOPLAY _pInfoPlay_X)
        {

            if (is64bits)
            {
                // Updates arrive asynchronously through the event callback of the physical
                // channel; decode them with LINX_GetInfoPlayFromEvent.
                return LinxCsApi64.LINX_StartInfoPlaySession(
                    _pChannelConnectionId,
                    _Channel_E,
                    ref _pInfoPlay_X);
            }
            else
            {
                return LinxCsApi32.LINX_StartInfoPlaySession(
                    _pChannelConnectionId,
                    _Channel_E,
                    ref _pInfoPlay_X);
            }

        }

        /// <summary>
        /// Start asynchronous info rec on a given logical channel.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_Channel_E">Channel to access</param>
        /// <param name="_pInfoRec_X">Rec infomations.</param>
        /// <returns>Error code</returns>
        public static uint LINX_StartInfoRecSession(
            IntPtr _pChannelConnectionId,
            LINX_LOGICAL_CHANNEL _Channel_E,
            ref LINX_INFOREC _pInfoRec_X)
        {

            if (is64bits)
            {
                // Updates arrive as events; decode them with LINX_GetInfoRecFromEvent.
                return LinxCsApi64.LINX_StartInfoRecSession(
                    _pChannelConnectionId,
                    _Channel_E,
                    ref _pInfoRec_X);
            }
            else
            {
                return LinxCsApi32.LINX_StartInfoRecSession(
                    _pChannelConnectionId,
                    _Channel_E,
                    ref _pInfoRec_X);
            }

        }

        /// <summary>
        /// Start asynchronous Ltc reading.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_pInfoLtc_X">Ltc info.</param>
        /// <returns>Error code</returns>
        public static uint LINX_StartInfoLtcSession(
            IntPtr _pChannelConnectionId,
            ref LINX_INFOLTC _pInfoLtc_X)
        {

            if (is64bits)
            {
                // Updates arrive as events; decode them with LINX_GetInfoLtcFromEvent.
                return LinxCsApi64.LINX_StartInfoLtcSession(
                    _pChannelConnectionId,
                    ref _pInfoLtc_X);
            }
            else
            {
                return LinxCsApi32.LINX_StartInfoLtcSession(
                    _pChannelConnectionId,
                    ref _pInfoLtc_X);
            }

        }

        /// <summary>
        /// Asynchronous polling to get database records.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_DatabaseId_E">Database id to request.</param>
        /// <param name="_pNbElemInDatabase_U32">returned number of elements in database.</param>
        /// <returns>Error code</returns>       
        public static uint LINX_SynchronizeDatabase(
            IntPtr _pChannelConnectionId,
            LINX_DATABASEID _DatabaseId_E,
            ref uint _pNbElemInDatabase_U32)
        {

            if (is64bits)
            {
                // Records come back asynchronously; the count returned here is the number the
                // server reports for the database.
                return LinxCsApi64.LINX_SynchronizeDatabase(
                   _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32);
            }
            else
            {
                return LinxCsApi32.LINX_SynchronizeDatabase(
                   _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32);
            }

        }

        /// <summary>
        /// Asynchronous polling to get database records with arguments.
        /// </summary>  
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_DatabaseId_E">Database id to request.</param>
        /// <param name="_pNbElemInDatabase_U32">number of elements in database.</param>
        /// <param name="_Arg_U32">0 or temporary ID range begin.</param>
        /// <param name="_pArg_U32">0 or temporary ID range end.</param>    
        /// <returns>Error code</returns>    
        public static uint LINX_SynchronizeDatabaseEx(
            IntPtr _pChannelConnectionId,
            LINX_DATABASEID _DatabaseId_E,
            ref uint _pNbElemInDatabase_U32,
            uint _Arg_U32,
            uint[] _pArg_U32)
        {

            if (is64bits)
            {
                // _Arg_U32 and _pArg_U32 select a temporary ID range, 0 meaning no range, per the
                // docs.
                return LinxCsApi64.LINX_SynchronizeDatabaseEx(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32,
                    _Arg_U32,
                    _pArg_U32);
            }
            else
            {
                return LinxCsApi32.LINX_SynchronizeDatabaseEx(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32,
                    _Arg_U32,
                    _pArg_U32);
            }

        }

        /// <summary>
        /// Asynchronous polling to get database records with arguments.
        /// All the callback argument are call (never NULL), asynchronous
        /// process call the callback in a dedicated thread.
        /// </summary>  
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_DatabaseId_E">Database id to request.</param>
        /// <param name="_pNbElemInDatabase_U32">returned element in database.</param>
        /// <param name="_Arg_U32">0 or temporary ID range begin.</param>
        /// <param name="_pArg_U32">0 or temporary ID range end.</param>    
        /// <param name="_pSynchroCallback_F">Callback function to activate 
        /// when synchro reply is received.</param>
        /// <param name="_pSynchroUserArg">Callback function argument.</param>
        /// <returns>Error code</returns>    
        public static uint LINX_SynchronizeDatabaseCB(
            IntPtr _pChannelConnectionId,
            LINX_DATABASEID _DatabaseId_E,
            ref uint _pNbElemInDatabase_U32,
            uint _Arg_U32,
            uint[] _pArg_U32,
            LINX_SYNCHRODB_CALLBACK _pSynchroCallback_F,
            IntPtr _pSynchroUserArg)
        {

            if (is64bits)
            {
                // The callback runs on a library thread, not on the caller's. The delegate must
                // stay referenced by the caller until the synchronisation completes.
                return LinxCsApi64.LINX_SynchronizeDatabaseCB(
                   _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32,
                    _Arg_U32,
                    _pArg_U32,
                    _pSynchroCallback_F,
                    _pSynchroUserArg);
            }
            else
            {
                return LinxCsApi32.LINX_SynchronizeDatabaseCB(
                   _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32,
                    _Arg_U32,
                    _pArg_U32,
                    _pSynchroCallback_F,
                    _pSynchroUserArg);
            }

        }

        /// <summary>
        /// Return record metadata in server internal database.
        /// </summary>   
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_DatabaseId_E">Database id to request.</param>
        /// <param name="_pNbElemInDatabase_U32">returned number of elements in database asked.</param>   
        /// <returns>Error code</returns>    
        public static uint LINX_GetFirstRecordMetadata(
            IntPtr _pChannelConnectionId,
            LINX_DATABASEID _DatabaseId_E,
            ref uint _pNbElemInDatabase_U32)
        {

            if (is64bits)
            {
                // Starts a cursor over the records; call LINX_GetNextRecordMetadata to move on and
                // read the values through the Access* functions.
                return LinxCsApi64.LINX_GetFirstRecordMetadata(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32);
            }
            else
            {
                return LinxCsApi32.LINX_GetFirstRecordMetadata(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pNbElemInDatabase_U32);
            }

        }

        /// <summary>
        /// Moves pointer to record metadata on next record.
        /// </summary>  
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_DatabaseId_E">Database id to request.</param>
        /// <returns>Error code</returns>  
        public static uint LINX_GetNextRecordMetadata(
            IntPtr _pChannelConnectionId,
            LINX_DATABASEID _DatabaseId_E)
        {

            if (is64bits)
            {
                // Advances the cursor started by LINX_GetFirstRecordMetadata; the end of the
                // records is signalled through the return code.
                return LinxCsApi64.LINX_GetNextRecordMetadata(
                    _pChannelConnectionId,
                    _DatabaseId_E);
            }
            else
            {
                return LinxCsApi32.LINX_GetNextRecordMetadata(
                    _pChannelConnectionId,
                    _DatabaseId_E);
            }

        }

        /// <summary>
        /// Search record in server internal database.
        /// </summary>    
        /// <param name="_pChannelConnectionId">The system identifies the band for the communication between the server and the host.</param>    
        /// <param name="_DatabaseId_E">Database id, 
        /// if LINX_DATABASEID_MAX is used no record information is added in event callback.</param>
        /// <param name="_pId_X">Identifier including type of clip to search.</param>       
        /// <param name="_LoadMetatdataInTableParam_B">If true fill internal client database with parameter 
        /// from LINX_AccessTableLongIntegerParam and LINX_AccessTableStringParam</param>     
        /// <returns>Error code</returns> 
        public static uint LINX_LookForRecord(
            IntPtr _pChannelConnectionId,
            LINX_DATABASEID _DatabaseId_E,
            ref LINX_ID _pId_X,
            bool _LoadMetatdataInTableParam_B)
        {

            if (is64bits)
            {
                // LINX_DATABASEID_MAX as the database id suppresses record information in the
                // event callback, per the docs.
                return LinxCsApi64.LINX_LookForRecord(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pId_X,
                    _LoadMetatdataInTableParam_B);
            }
            else
            {
                return LinxCsApi32.LINX_LookForRecord(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pId_X,
                    _LoadMetatdataInTableParam_B);
            }

        }

        /// <summary>
        /// Start an update transaction on current database._DatabaseId_E.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_DatabaseId_E">Database Id to perform an update 
        /// (addRecord, removeRecord, updateRecord).</param>
        /// <param name="_pId_X">input Record Id in the database to update 
        /// (AddRecord or updateRecord), or Null for removeRecord with current tableparam record.</param>
        /// <returns>Error code</returns>
        public static uint LINX_BeginUpdateTransaction(
            IntPtr _pChannelConnectionId,
            LINX_DATABASEID _DatabaseId_E,
            ref LINX_ID _pId_X)
        {

            if (is64bits)
            {
                // Opens a transaction that must end with either LINX_CommitUpdateTransaction or
                // LINX_RollbackUpdateTransaction; a second begin while one is open is refused with
                // BOFERR_TRANSACTIONPENDING.
                return LinxCsApi64.LINX_BeginUpdateTransaction(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pId_X);
            }
            else
            {
                return LinxCsApi32.LINX_BeginUpdateTransaction(
                    _pChannelConnectionId,
                    _DatabaseId_E,
                    ref _pId_X);
            }

        }

        /// <summary>
        /// Commit current transaction for modifications in the database.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <returns>Error code</returns>
        public static uint LINX_CommitUpdateTransaction(
            IntPtr _pChannelConnectionId)
        {

            if (is64bits)
            {
                // Applies the changes made through the Access* set calls since the begin.
                return LinxCsApi64.LINX_CommitUpdateTransaction(_pChannelConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_CommitUpdateTransaction(_pChannelConnectionId);
            }

        }

        /// <summary>
        /// Cancel current transaction on the database
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel,</param>
        /// <returns>Error code</returns>     
        public static uint LINX_RollbackUpdateTransaction(
            IntPtr _pChannelConnectionId)
        {

            if (is64bits)
            {
                // Drops the changes made since the begin.
                return LinxCsApi64.LINX_RollbackUpdateTransaction(_pChannelConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_RollbackUpdateTransaction(_pChannelConnectionId);
            }

        }

        /// <summary>
        /// Clear server internal table.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_ServerTable_E">server table to clear.</param>
        /// <returns>Error code</returns>  
        /// 
        /// <remarks>     
        /// 
        /// <para>
        /// LINX_SERVER_TABLE_TRAIN   : The internal server trains are reset, 
        /// meaning that the next recording will be of the first train.
        /// </para>
        /// 
        /// <para>
        /// LINX_SERVER_TABLE_CLIP    : Clear the internal clip database, 
        /// all Clip not protected by TeamWork or by another user are deleted. 
        /// </para>
        /// 
        /// <para>
        /// LINX_SERVER_TABLE_TIMECODE : Clear the internal jog table of the current machine.
        /// </para>
        /// </remarks>
        public static uint LINX_ClearServerTable(
            IntPtr _pChannelConnectionId,
            LINX_SERVER_TABLE _ServerTable_E)
        {

            if (is64bits)
            {
                // Destructive. For LINX_SERVER_TABLE_CLIP, every clip not protected is deleted;
                // see the remarks.
                return LinxCsApi64.LINX_ClearServerTable(
                    _pChannelConnectionId,
                    _ServerTable_E);
            }
            else
            {
                return LinxCsApi32.LINX_ClearServerTable(
                    _pChannelConnectionId,
                    _ServerTable_E);
            }


        }
        /// <summary>
        /// Open a server logical channel with AV bufferization.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from OpenPhysicalChannel.</param>
        /// <param name="_LogicalChannel_E">Logical channel to open on server.</param>
        /// <param name="_OpenMode_E">Play mode: clip/playlist or control.</param>
        /// <param name="_ppAvChannelConnectionId">Returned Connection id from LINX_OpenLogicalChannel.</param>
        /// <returns>Error code</returns>       
        public static uint LINX_OpenLogicalChannel(
            IntPtr _pChannelConnectionId,
            LINX_LOGICAL_CHANNEL _LogicalChannel_E,
            LINX_CHANNEL_OPENMODE _OpenMode_E,
            ref IntPtr _ppAvChannelConnectionId)
        {

            if (is64bits)
            {
                // The returned AV handle is what the clip, playlist and control calls below take;
                // close it with LINX_CloseLogicalChannel.
                return LinxCsApi64.LINX_OpenLogicalChannel(
                    _pChannelConnectionId, _LogicalChannel_E,
                    _OpenMode_E,
                    ref _ppAvChannelConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_OpenLogicalChannel(
                    _pChannelConnectionId, _LogicalChannel_E,
                    _OpenMode_E,
                    ref _ppAvChannelConnectionId);
            }

        }

        /// <summary>
        /// Close a server logical channel.
        /// </summary>
        /// <param name="_pAvChannelConnectionId">Connection to close with LINX_OpenLogicalChannel.</param>
        /// <returns>Error code</returns>
        public static uint LINX_CloseLogicalChannel(IntPtr _pAvChannelConnectionId)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_CloseLogicalChannel(_pAvChannelConnectionId);
            }
            else
            {
                return LinxCsApi32.LINX_CloseLogicalChannel(_pAvChannelConnectionId);
            }

        }

        /// <summary>
        /// Retrieve server logical channel state.
        /// </summary>
        /// <param name="_pAvChannelConnectionId">id Channel Connection id from LINX_OpenLogicalChannel.</param>
        /// <param name="_pLogicalChannelState_X">returned state of logical channel.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetLogicalChannelState(
            IntPtr _pAvChannelConnectionId,
            ref LINX_LOGICALCHANNEL_STATE _pLogicalChannelState_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetLogicalChannelState(
                    _pAvChannelConnectionId,
                    ref _pLogicalChannelState_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetLogicalChannelState(
                    _pAvChannelConnectionId,
                    ref _pLogicalChannelState_X);
            }

        }

        /// <summary>
        /// Retrieve server logical channel state Extended: params of mix case.
        /// </summary>
        /// <param name="_pAvChannelConnectionId">Channel Connection id from LINX_OpenLogicalChannel.</param>
        /// <param name="_pLogicalChannelStateEx_X">returned state of logical channel.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetLogicalChannelStateEx(
            IntPtr _pAvChannelConnectionId,
            ref LINX_LOGICALCHANNEL_STATE_EX _pLogicalChannelStateEx_X)
        {

            if (is64bits)
            {
                // The on-air arrays hold 3 IDs each, matching the three ID forms used elsewhere
                // (see LINX_EVENT.ToString).
                return LinxCsApi64.LINX_GetLogicalChannelStateEx(
                    _pAvChannelConnectionId,
                    ref _pLogicalChannelStateEx_X);
            }
            else
            {
                return LinxCsApi32.LINX_GetLogicalChannelStateEx(
                    _pAvChannelConnectionId,
                    ref _pLogicalChannelStateEx_X);
            }

        }

        /// <summary>
        /// Load clip in AV channel player.
        /// </summary>
        /// <param name="_pAvChannelConnectionId">Channel Connection id from LINX_OpenLogicalChannel.</param>
        /// <param name="_pClipIdSrc_X">source clip Id.</param>
        /// <param name="_pTcInSrc_X">TC in source for play.</param>
        /// <param name="_pTcOutSrc_X">TC policy (or not) for play.</param>
        /// <returns>Error code</returns>
        public static uint LINX_PreloadClip(
            IntPtr _pAvChannelConnectionId,
            ref LINX_ID _pClipIdSrc_X,
            ref LINX_TIMECODE _pTcInSrc_X,
            ref LINX_TIMECODE _pTcOutSrc_X)
        {

            if (is64bits)
            {
                // Loads the clip without starting playback; start it with
                // LINX_ManageLogicalChannel and LINX_CHANNEL_CONTROL_START.
                return LinxCsApi64.LINX_PreloadClip(_pAvChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pTcInSrc_X,
                    ref _pTcOutSrc_X);
            }
            else
            {
                return LinxCsApi32.LINX_PreloadClip(_pAvChannelConnectionId,
                    ref _pClipIdSrc_X,
                    ref _pTcInSrc_X,
                    ref _pTcOutSrc_X);
            }

        }

        /// <summary>
        /// Generic MANAGE for AV channel.
        /// </summary>
        /// <param name="_pAvChannelConnectionId">Channel Connection id from LINX_OpenLogicalChannel.</param>
        /// <param name="_ChannelControlOp_E">Command to activate.</param>
        /// <param name="_pChannelControlParam_X">Generic Parameters.</param>
        /// <returns>Error code</returns>      
        public static uint LINX_ManageLogicalChannel(
            IntPtr _pAvChannelConnectionId,
            LINX_CHANNEL_CONTROL_OP _ChannelControlOp_E,
            ref LINX_CHANNEL_CONTROL_PARAM _pChannelControlParam_X)
        {

            if (is64bits)
            {
                // Which fields of the control parameter are read depends on the operation. The
                // structure must be built with its int constructor so that every fixed-size array
                // is allocated.
                return LinxCsApi64.LINX_ManageLogicalChannel(
                    _pAvChannelConnectionId,
                    _ChannelControlOp_E,
                    ref _pChannelControlParam_X);
            }
            else
            {
                return LinxCsApi32.LINX_ManageLogicalChannel(
                    _pAvChannelConnectionId,
                    _ChannelControlOp_E,
                   ref  _pChannelControlParam_X);
            }

        }

        /////////////////////
        // DSP administration


        /// <summary>
        /// Send an administration command on spipConnection.
        /// </summary>
        /// <param name="_pSpipConnectionId">connection id from LINX_ConnectDspPort.</param>
        /// <param name="_Cmd1_U8">Host command type to send in administration spip header.</param>
        /// <param name="_Cmd2_U8">Host subset command type to send in administration spip header.</param>
        /// <param name="_NbData_U32">Numbers of bytes to send, cf. pData_U8 buffer.</param>
        /// <param name="_pData_U8">Pointers to datas to send, associated with resTypedCmd.</param>
        /// <param name="_pCallbackArg">Parameter to callBack.</param>
        /// <param name="_pNbResultData_U32">pointer to size of result array pResultData_U8.</param>
        /// <param name="_pResultData_U8">Received result from server.</param>
        /// <returns>Error code</returns>    
        public static uint LINX_MakeSpipTransaction(
            IntPtr _pSpipConnectionId,
            byte _Cmd1_U8,
            byte _Cmd2_U8,
            uint _NbData_U32,
            byte[] _pData_U8,
            IntPtr _pCallbackArg,
            ref uint _pNbResultData_U32,
            byte[] _pResultData_U8)
        {

            if (is64bits)
            {
                // _NbData_U32 bytes are read from _pData_U8. The result count is in/out: the
                // capacity of _pResultData_U8 going in, and the bytes written coming back.
                return LinxCsApi64.LINX_MakeSpipTransaction(
                    _pSpipConnectionId, _Cmd1_U8, _Cmd2_U8, _NbData_U32, _pData_U8,
                    _pCallbackArg, ref _pNbResultData_U32, _pResultData_U8);
            }
            else
            {
                return LinxCsApi32.LINX_MakeSpipTransaction(
                    _pSpipConnectionId, _Cmd1_U8, _Cmd2_U8, _NbData_U32, _pData_U8,
                    _pCallbackArg, ref _pNbResultData_U32, _pResultData_U8);
            }

        }

        ///////////////////////
        // Playlist management

        /// <summary>
        /// Open a playlist: create, open existing one or open not empty playlist.
        /// </summary>
        /// <param name="_pChannelConnectionId">Channel Connection id from LINX_OpenLogicalChannel.</param>
        /// <param name="_pPlaylistId_X">Playlist Id on the server.</param>
        /// <param name="_pOpenParam_X">Open playlist options.</param>
        /// <param name="_ppPlaylistChannelId">Playlist connection id.</param>
        /// <returns>Error code</returns>     
        public static uint LINX_OpenPlaylist(
            IntPtr _pChannelConnectionId,
            ref LINX_ID _pPlaylistId_X,
            ref LINX_PLAYLISTOPENPARAM _pOpenParam_X,
            ref IntPtr _ppPlaylistChannelId)
        {

            if (is64bits)
            {
                // The returned playlist handle is used for element and tag operations and is
                // closed with LINX_ClosePlaylist.
                return LinxCsApi64.LINX_OpenPlaylist(
                    _pChannelConnectionId,
                    ref _pPlaylistId_X,
                    ref _pOpenParam_X,
                    ref _ppPlaylistChannelId);
            }
            else
            {
                return LinxCsApi32.LINX_OpenPlaylist(
                    _pChannelConnectionId,
                    ref _pPlaylistId_X,
                    ref _pOpenParam_X,
                    ref _ppPlaylistChannelId);
            }

        }

        /// <summary>
        /// Manage Playlist Element (for instance remove, insert modify, search play element(s)).
        /// </summary>
        /// <param name="_pPlaylistChannelId">Playlist Connection id from LINX_OpenPlaylist.</param>
        /// <param name="_PlaylistElementOp_E">Playlist operation.</param>
        /// <param name="_pPlaylistOpParam_X">playlist operation parameter.</param>
        /// <returns>Error code</returns>
        public static uint LINX_ManagePlaylistElement(
            IntPtr _pPlaylistChannelId,
            LINX_PLAYLISTELEMENTOP _PlaylistElementOp_E,
            ref LINX_PLAYLISTELEMENTOPPARAM _pPlaylistOpParam_X)
        {

            if (is64bits)
            {
                // Mass operations read the first NbMassOperation_U32 entries of the 1024-slot
                // position array.
                return LinxCsApi64.LINX_ManagePlaylistElement(
                    _pPlaylistChannelId,
                    _PlaylistElementOp_E,
                    ref _pPlaylistOpParam_X);
            }
            else
            {
                return LinxCsApi32.LINX_ManagePlaylistElement(
                    _pPlaylistChannelId,
                    _PlaylistElementOp_E,
                    ref _pPlaylistOpParam_X);
            }

        }

        /// <summary>
        /// Load playlist in AV channel player.
        /// </summary>
        /// <param name="pLogicalChannelConnectionId">Channel Connection id from LINX_OpenLogicalChannel.</param>
        /// <param name="_pPreloadParam_X">parameter to preload.</param>
        /// <returns>Error code</returns>
        public static uint LINX_PreloadPlaylist(
            IntPtr pLogicalChannelConnectionId,
            ref LINX_PLAYLISTPRELOADPARAM _pPreloadParam_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_PreloadPlaylist(
                    pLogicalChannelConnectionId,
                    ref _pPreloadParam_X);
            }
            else
            {
                return LinxCsApi32.LINX_PreloadPlaylist(
                    pLogicalChannelConnectionId,
                    ref _pPreloadParam_X);
            }

        }

        /// <summary>
        /// Close an opened playlist.
        /// </summary>
        /// <param name="_pPlaylistChannelId">Close Playlist channel LINX_OpenPlaylist.</param>
        /// <returns>Error code</returns>  
        public static uint LINX_ClosePlaylist(
            IntPtr _pPlaylistChannelId)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_ClosePlaylist(_pPlaylistChannelId);
            }
            else
            {
                return LinxCsApi32.LINX_ClosePlaylist(_pPlaylistChannelId);
            }

        }

        ///////////////////////
        // Tag management

        /// <summary>
        /// Manage tags in playlist element.
        /// </summary>
        /// <param name="_pPlaylistChannelId">Playlist Connection id from LINX_OpenPlaylist.</param>
        /// <param name="_TagArrayOp_E">Operation to access tag array.</param>
        /// <param name="_pTag_X">Tag to access.</param>
        /// <param name="_pVal_U32">Returned searched value.</param>
        /// <returns>Error code</returns>  
        public static uint LINX_AccessTagArray(
            IntPtr _pPlaylistChannelId,
            LINX_TAGARRAYOP _TagArrayOp_E,
            ref LINX_TAG _pTag_X,
            ref uint _pVal_U32)
        {

            if (is64bits)
            {
                // Which arguments are meaningful depends on the operation; for example GET_CNT
                // returns the count in _pVal_U32.
                return LinxCsApi64.LINX_AccessTagArray(
                    _pPlaylistChannelId,
                    _TagArrayOp_E,
                    ref _pTag_X,
                    ref _pVal_U32);
            }
            else
            {
                return LinxCsApi32.LINX_AccessTagArray(
                    _pPlaylistChannelId,
                    _TagArrayOp_E,
                    ref _pTag_X,
                    ref _pVal_U32);
            }

        }

        /// <summary>
        /// set GPI tag in tag structure.
        /// </summary>
        /// <param name="_pTc_X">Start time on clip for this tag.</param>
        /// <param name="_Nb_U8">Gpi index.</param>
        /// <param name="_Type_E">Type of GPI value.</param>
        /// <param name="_pTag_X">Tag returned.</param>
        /// <returns>Error code</returns>    
        public static uint LINX_SetTagGPI(
            ref LINX_TIMECODE _pTc_X,
            byte _Nb_U8,
            LINX_GPI_TYPE _Type_E,
            ref LINX_TAG _pTag_X)
        {

            if (is64bits)
            {
                // The Set/GetTag helpers only pack and unpack LINX_TAG locally; to store a tag,
                // pass it to LINX_AccessTagArray.
                return LinxCsApi64.LINX_SetTagGPI(ref _pTc_X, _Nb_U8, _Type_E, ref _pTag_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetTagGPI(ref _pTc_X, _Nb_U8, _Type_E, ref _pTag_X);
            }

        }

        /// <summary>
        /// Get GPI tag from tag structure.
        /// </summary>
        /// <param name="_pTag_X">Input Tag to read info.</param>
        /// <param name="_pTc_X">returned start time on clip for this tag.</param>
        /// <param name="_pNb_U8">returned gpi index.</param>
        /// <param name="_pType_E">returned type of GPI value.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetTagGPI(
            ref LINX_TAG _pTag_X,
            ref LINX_TIMECODE _pTc_X,
            ref byte _pNb_U8,
            ref LINX_GPI_TYPE _pType_E)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetTagGPI(
                    ref _pTag_X, ref _pTc_X, ref _pNb_U8, ref _pType_E);
            }
            else
            {
                return LinxCsApi32.LINX_GetTagGPI(
                    ref _pTag_X, ref _pTc_X, ref _pNb_U8, ref _pType_E);
            }

        }

        /// <summary>
        /// Set audio swap tag in tag structure.
        /// </summary>
        /// <param name="_pTc_X">Start time on clip for this tag.</param>
        /// <param name="_pAudioOutputMap_E">To specify the channels to playback.</param>
        /// <param name="_MapSize_U32">Size in terms of LINX_AUDIO_CHANNEL elements of the array pAudioOutputMap_E.</param>
        /// <param name="_Duration_U16">the initial value of the audio mute timer.</param>
        /// <param name="_pTag_X">Returned tag.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetTagAudioSwap(
            ref LINX_TIMECODE _pTc_X,
            LINX_AUDIO_CHANNEL[] _pAudioOutputMap_E,
            uint _MapSize_U32,
            ushort _Duration_U16,
            ref LINX_TAG _pTag_X)
        {

            if (is64bits)
            {
                // _MapSize_U32 must not exceed _pAudioOutputMap_E.Length, because only a pointer
                // crosses.
                return LinxCsApi64.LINX_SetTagAudioSwap(
                    ref _pTc_X, _pAudioOutputMap_E, _MapSize_U32, _Duration_U16, ref _pTag_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetTagAudioSwap(
                    ref _pTc_X, _pAudioOutputMap_E, _MapSize_U32, _Duration_U16, ref _pTag_X);
            }

        }

        /// <summary>
        /// Get audio swap from tag structure.
        /// </summary>
        /// <param name="_pTag_X">Input Tag to read info.</param>
        /// <param name="_pTc_X">returned start time on clip for this tag.</param>
        /// <param name="_pAudioOutputMap_E">returned tag value.</param>
        /// <param name="_pMapSize_U32">size in terms of audio entry writted in pAudioOutputMap_E.</param>
        /// <param name="_pDuration_U16">Returned duration.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetTagAudioSwap(
            ref LINX_TAG _pTag_X,
            ref LINX_TIMECODE _pTc_X,
            [In][Out] LINX_AUDIO_CHANNEL[] _pAudioOutputMap_E,
            ref uint _pMapSize_U32,
            ref ushort _pDuration_U16)
        {

            if (is64bits)
            {
                // The [In][Out] map array must be pre-allocated; _pMapSize_U32 returns the number
                // of entries written.
                return LinxCsApi64.LINX_GetTagAudioSwap(
                    ref _pTag_X, ref _pTc_X, _pAudioOutputMap_E, ref _pMapSize_U32, ref _pDuration_U16);
            }
            else
            {
                return LinxCsApi32.LINX_GetTagAudioSwap(
                    ref _pTag_X, ref _pTc_X, _pAudioOutputMap_E, ref _pMapSize_U32, ref _pDuration_U16);
            }

        }

        /// <summary>
        /// Set hide tag in tag structure.
        /// </summary>
        /// <param name="_pTc_X">Tc start for this tag.</param>
        /// <param name="_Hide_B">True=Video Muted.</param>
        /// <param name="_pTag_X">Returned tag.</param>
        /// <returns>Error code</returns>  
        public static uint LINX_SetTagHide(
            ref LINX_TIMECODE _pTc_X,
            bool _Hide_B,
            ref LINX_TAG _pTag_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_SetTagHide(ref _pTc_X, _Hide_B, ref _pTag_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetTagHide(ref _pTc_X, _Hide_B, ref _pTag_X);
            }

        }

        /// <summary>
        /// Get hide from tag structure.
        /// </summary>
        /// <param name="_pTag_X">Input Tag to read info.</param>
        /// <param name="_pTc_X">returned Tc start for this tag.</param>
        /// <param name="_pHide_B">Returned tag value.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetTagHide(
            ref LINX_TAG _pTag_X,
            ref LINX_TIMECODE _pTc_X,
            ref Boolean _pHide_B)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetTagHide(ref _pTag_X, ref _pTc_X, ref _pHide_B);

            }
            else
            {
                return LinxCsApi32.LINX_GetTagHide(ref _pTag_X, ref _pTc_X, ref _pHide_B);

            }
        }

        /// <summary>
        /// Set mute (audio) tag in tag structure.
        /// </summary>
        /// <param name="_pTc_X">Tc start for this tag.</param>
        /// <param name="_Mute_B">True=Mute.</param>
        /// <param name="_pTag_X">Returned tag.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetTagMute(
            ref LINX_TIMECODE _pTc_X,
            bool _Mute_B,
            ref LINX_TAG _pTag_X)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_SetTagMute(ref _pTc_X, _Mute_B, ref _pTag_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetTagMute(ref _pTc_X, _Mute_B, ref _pTag_X);
            }
        }

        /// <summary>
        /// Get mute from tag structure.
        /// </summary>
        /// <param name="_pTag_X">Input Tag to read info.</param>
        /// <param name="_pTc_X">returned Tc start for this tag.</param>
        /// <param name="_pMute_B">Returned tag value.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetTagMute(
            ref LINX_TAG _pTag_X,
            ref LINX_TIMECODE _pTc_X,
            ref bool _pMute_B)
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetTagMute(ref _pTag_X, ref _pTc_X, ref _pMute_B);
            }
            else
            {
                return LinxCsApi32.LINX_GetTagMute(ref _pTag_X, ref _pTc_X, ref _pMute_B);
            }
        }

        /// <summary>
        /// Set input audio gain tag in tag structure.
        /// </summary>
        /// <param name="_pTc_X">Tc start for this tag.</param>
        /// <param name="_pGainArray_S16">Array of gains: a value of LINX_INPUTGAIN_NOCHANGE for some bytes 
        /// means that gain on the corresponding channel is not modified            
        ///  Format is Q9 (shifted by 9) 
        ///  to convert in dB: Gain / 512 = 2^x = exp (log (2) * x) 
        ///  to convert in magnitude: Gain = 20 * log10 (2^(Gain / 512) = 20 * Gain / 512 * log10 (2)</param>
        /// <param name="_ArrayElemCnt_U32">Size of pGainArray in terms of LINX_ELEMENT_SIZE_RECNAME.</param>
        /// <param name="_pTag_X">Returned tag.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetTagAudioInputGain(
            ref LINX_TIMECODE _pTc_X,
            Int16[] _pGainArray_S16,
            uint _ArrayElemCnt_U32,
            ref LINX_TAG _pTag_X)
        {

            if (is64bits)
            {
                // Gains are Q9 fixed point, so 512 means 1.0 in the docs' exponent; for example, a
                // gain of 1024 gives x = 2 in 2^x.
                return LinxCsApi64.LINX_SetTagAudioInputGain(
                    ref _pTc_X, _pGainArray_S16, _ArrayElemCnt_U32, ref _pTag_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetTagAudioInputGain(
                    ref _pTc_X, _pGainArray_S16, _ArrayElemCnt_U32, ref _pTag_X);
            }

        }

        /// <summary>
        /// Get audio input gain from tag structure.
        /// </summary>
        /// <param name="_pTag_X">Input Tag to read info.</param>
        /// <param name="_pTc_X">returned Tc start for this tag.</param>
        /// <param name="_pGainArray_S16">Array of gains: a value of LINX_INPUTGAIN_NOCHANGE for some bytes 
        /// means that gain on the corresponding channel is not modified            
        ///  Format is Q9 (shifted by 9) 
        ///  to convert in dB: Gain / 512 = 2^x = exp (log (2) * x) 
        ///  to convert in magnitude: Gain = 20 * log10 (2^(Gain / 512) = 20 * Gain / 512 * log10 (2)</param>
        /// <param name="_pArrayElemCnt_U32">Size of pGainArray in terms of LINX_ELEMENT_SIZE_RECNAME.</param>
        /// <returns>Error code</returns>
        public static uint LINX_GetTagAudioInputGain(
            ref LINX_TAG _pTag_X,
            ref LINX_TIMECODE _pTc_X,
            [In][Out] Int16[] _pGainArray_S16,
            ref uint _pArrayElemCnt_U32)
        {

            if (is64bits)
            {
                // The array must be pre-allocated; the count returns the number of entries
                // written.
                return LinxCsApi64.LINX_GetTagAudioInputGain(
                    ref _pTag_X, ref _pTc_X, _pGainArray_S16, ref _pArrayElemCnt_U32);
            }
            else
            {
                return LinxCsApi32.LINX_GetTagAudioInputGain(
                    ref _pTag_X, ref _pTc_X, _pGainArray_S16, ref _pArrayElemCnt_U32);
            }

        }

        /// <summary>
        /// Set support trigger.
        /// </summary>
        /// <param name="_pTc_X">TC start for this tag.</param>
        /// <param name="_pId_U8">Support Id.</param>
        /// <param name="_IdSize_U32">Size of id.</param>
        /// <param name="_Type_U8">Type: 1=start; 2=stop; 3=start+stop; 4=exit.</param>
        /// <param name="_pTag_X">Returned tag.</param>
        /// <returns>Error code</returns>
        public static uint LINX_SetTagTrigger(
            ref LINX_TIMECODE _pTc_X,
            byte[] _pId_U8,
            uint _IdSize_U32,
            byte _Type_U8,
            ref LINX_TAG _pTag_X)
        {

            if (is64bits)
            {
                // _IdSize_U32 bytes are read from _pId_U8.
                return LinxCsApi64.LINX_SetTagTrigger(
                    ref _pTc_X, _pId_U8, _IdSize_U32, _Type_U8, ref _pTag_X);
            }
            else
            {
                return LinxCsApi32.LINX_SetTagTrigger(
                    ref _pTc_X, _pId_U8, _IdSize_U32, _Type_U8, ref _pTag_X);
            }

        }

        /// <summary>
        /// Get trigger from tag structure.
        /// </summary>
        /// <param name="_pTag_X">Input Tag to read info.</param>
        /// <param name="_pTc_X">returned Tc start for this tag.</param>
        /// <param name="_pId_U8">Support Id.</param>
        /// <param name="_pIdSize_U32">Size of id.</param>
        /// <param name="_pType_U8">Type: 1=start; 2=stop; 3=start+stop; 4=exit.</param>
        /// <returns>Error code</returns>      
        public static uint LINX_GetTagTrigger(
            ref LINX_TAG _pTag_X,
            ref LINX_TIMECODE _pTc_X,
            [In][Out] byte[] _pId_U8,
            ref uint _pIdSize_U32,
            ref byte _pType_U8)
        {

            if (is64bits)
            {
                // The id array must be pre-allocated; _pIdSize_U32 returns the bytes written.
                return LinxCsApi64.LINX_GetTagTrigger(
                    ref _pTag_X, ref _pTc_X, _pId_U8, ref _pIdSize_U32, ref _pType_U8);
            }
            else
            {
                return LinxCsApi32.LINX_GetTagTrigger(
                    ref _pTag_X, ref _pTc_X, _pId_U8, ref _pIdSize_U32, ref _pType_U8);
            }


        }

        //////////////////////////////
        // Linx String utility method

        /// <summary>
        /// Display Nack code in C string format.
        /// </summary>
        /// <param name="_ResCode_U32">Nack code to convert.</param>
        /// <returns>Display string</returns>
        public static string LINX_GetResCodeString(
            uint _ResCode_U32)
        {

            // 256 characters is enough for one result message. No max capacity is set, but the
            // native side is told 256 through nbMaxChar.
            uint nbMaxChar = 256;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar);

            // The return code of the lookup is ignored; an unknown code yields whatever the native
            // side wrote, possibly an empty string.
            LINX_GetResCodeStringBuf(_ResCode_U32, ref nbMaxChar, pString_c);

            return pString_c.ToString();

        }

        private static uint LINX_GetResCodeStringBuf(
            uint _ResCode_U32,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetResCodeStringBuf(
                    _ResCode_U32, ref _pNbMaxChar_U32, _pString_c);
            }
            else
            {
                return LinxCsApi32.LINX_GetResCodeStringBuf(
                    _ResCode_U32, ref _pNbMaxChar_U32, _pString_c);
            }

        }

        /// <summary>
        /// Display Event code in a string format.
        /// </summary>
        /// <param name="_EventId_E">Event to convert.</param>
        /// <returns>Display string</returns>
        public static string LINX_GetEventString(
            LINX_EVENTID _EventId_E)
        {

            // Same 256-character scheme as LINX_GetResCodeString; the return code is ignored.
            uint nbMaxChar = 256;
            StringBuilder pString_c = new StringBuilder((int)nbMaxChar);

            LINX_GetEventStringBuf(_EventId_E, ref nbMaxChar, pString_c);

            return pString_c.ToString();
        }

        private static uint LINX_GetEventStringBuf(
            LINX_EVENTID _EventId_E,
            ref uint _pNbMaxChar_U32,
            StringBuilder _pString_c
            )
        {

            if (is64bits)
            {
                return LinxCsApi64.LINX_GetEventStringBuf(
                    _EventId_E, ref _pNbMaxChar_U32, _pString_c);
            }
            else
            {
                return LinxCsApi32.LINX_GetEventStringBuf(
                    _EventId_E, ref _pNbMaxChar_U32, _pString_c);
            }

        }

        #endregion Public Methods

        /// <summary>
        /// All API members are static; instances carry no state.
        /// </summary>
        public LinxCsApi()
        {

        }

        /// <summary>
        /// The finalizer calls Delete, which does nothing, so the finalizer has no effect.
        /// </summary>
        ~LinxCsApi()
        {
            Delete();
        }

        public void Delete()
        {

        }

        #region Structures

        /// <summary>
        /// Pack=1 removes padding so the managed layout matches the packed native structure byte
        /// for byte; every structure below relies on this, and field order must not change.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_IPADDRESS : IComparable
        {
            /// <summary>
            /// ByValArray keeps the 4 octets inline in the structure. The array must be exactly 4
            /// long when marshalled, which the int constructor ensures; a default(LINX_IPADDRESS)
            /// has a null array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] pIpAddress_U8;
            public ushort IpPort_U16;

            /// <summary>
            /// C# structs of this era cannot declare a parameterless constructor, so this dummy int
            /// parameter exists only to allocate the inline arrays. The same pattern is used by
            /// every structure below.
            /// </summary>
            public LINX_IPADDRESS(int _NotUsed_i)
            {
                pIpAddress_U8 = new byte[4];
                IpPort_U16 = 0;
            }

            public override string ToString()
            {
                // Fallback text in case the native call does not assign a string; with the out
                // parameter the call always overwrites it.
                string ipString = "?IP?";
                LINX_IpAdressToString(ref this, out ipString);
                return ipString;
            }

            int IComparable.CompareTo(object _Object_O)
            {
                LINX_IPADDRESS other = (LINX_IPADDRESS)_Object_O;
                uint thisValue = (uint)System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(pIpAddress_U8, 0));
                uint otherValue = (uint)System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(other.pIpAddress_U8, 0));

                if (thisValue == otherValue)
                {
                    return 0;
                }
                if (thisValue >= otherValue)
                {
                    return 1;
                }
                return -1;
            }

            public override bool Equals(object obj)
            {
                return obj is LINX_IPADDRESS && Equals((LINX_IPADDRESS)obj);
            }

            public bool Equals(LINX_IPADDRESS x)
            {
                // The four octets and the port are compared; unlike CompareTo, the port counts
                // here.
                return x.pIpAddress_U8[0] == pIpAddress_U8[0]
                    && x.pIpAddress_U8[1] == pIpAddress_U8[1]
                    && x.pIpAddress_U8[2] == pIpAddress_U8[2]
                    && x.pIpAddress_U8[3] == pIpAddress_U8[3]
                    && x.IpPort_U16 == IpPort_U16;
            }

            public override int GetHashCode()
            {
                // The hash comes from the fields compared in Equals, not from the array reference.
                return BitConverter.ToInt32(pIpAddress_U8, 0) ^ IpPort_U16;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_ID : IComparable
        {
            /// <summary>
            /// Field order and sizes must match the native ID: type (4 bytes), size (4), 64 inline
            /// bytes and machine number (4), 76 bytes in all with Pack=1.
            /// </summary>
            public LINX_ID_TYPE IdType_E;
            public uint IdSize_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] pId_U8;
            public uint NumMachine_U32;

            /// <summary>
            /// Defaults to an empty UMID on machine 0, with all 64 bytes zero.
            /// </summary>
            public LINX_ID(int _NotUsed_i)
            {
                IdType_E = LINX_ID_TYPE.LINX_ID_TYPE_UMID;
                IdSize_U32 = 0;
                pId_U8 = new byte[64];
                NumMachine_U32 = 0;
            }

            public override string ToString()
            {
                // Fallback text, replaced by whatever the native conversion writes.
                string idString = "?ID?";
                LINX_IdToString(ref this, out idString);
                return idString;
            }

            public override bool Equals(object obj)
            {
                return obj is LINX_ID && Equals((LINX_ID)obj);
            }

            public bool Equals(LINX_ID x)
            {
                bool isEqual = false;

                // Type, size and machine must match before any bytes are compared.
                if (x.IdType_E == IdType_E
                    && x.IdSize_U32 == IdSize_U32
                    && x.NumMachine_U32 == NumMachine_U32)
                {
                    int index = 0;
                    // Only the first IdSize_U32 bytes are compared, so trailing bytes beyond the
                    // size do not affect equality. A size above 64 would index past the array and
                    // throw.
                    for (; index < x.IdSize_U32; index++)
                    {
                        if (x.pId_U8[index] != pId_U8[index])
                        {
                            break;
                        }
                    }
                    // True only if the loop ran to the end without a mismatch.
                    isEqual = (index == x.IdSize_U32);
                }

                return isEqual;
            }

            int IComparable.CompareTo(object _Object_O)
            {
                LINX_ID other = (LINX_ID)_Object_O;

                // VarIds are compared by their printable text without the first three characters,
                // which the native formatting uses as a prefix, so only the name part orders them.
                if (IdType_E == LINX_ID_TYPE.LINX_ID_TYPE_VAR)
                {
                    return string.Compare(ToString().Substring(3), other.ToString().Substring(3));
                }
                // Other ID types order by their full printable string, so the ordering is textual
                // rather than numeric.
                return string.Compare(ToString(), other.ToString());
            }

            public override int GetHashCode()
            {
                int hash = (int)IdType_E ^ (int)NumMachine_U32;
                for (int index = 0; index < IdSize_U32; index++)
                {
                    hash = hash * 31 + pId_U8[index];
                }
                return hash;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_TIMECODE : IComparable
        {
            /// <summary>
            /// 4-byte enums, then the bytes and ushort, then the 8-byte user argument: 24 bytes
            /// with Pack=1. This layout is shared with the native timecode.
            /// </summary>
            public LINX_TIMECODE_STANDARD TimecodeStandard_E;
            public LINX_TIMECODE_TYPE TimecodeType_E;
            public byte Day_U8;
            public byte Month_U8;
            public ushort Year_U16;
            public byte Hour_U8;
            public byte Minute_U8;
            public byte Second_U8;
            public byte Frame_U8;
            public byte Parity_U8;
            public ulong UserArg_U64;

            /// <summary>
            /// 1 January 1970 at 00:00:00:00 is the value IsNull recognises as "no timecode".
            /// </summary>
            public LINX_TIMECODE(int _NotUsed_i)
            {
                TimecodeStandard_E = LINX_TIMECODE_STANDARD.LINX_TIMECODE_STANDARD_PAL;
                TimecodeType_E = LINX_TIMECODE_TYPE.LINX_TIMECODE_TYPE_ANAL_LTC;
                Day_U8 = 1;
                Month_U8 = 1;
                Year_U16 = 1970;
                Hour_U8 = 0;
                Minute_U8 = 0;
                Second_U8 = 0;
                Frame_U8 = 0;
                Parity_U8 = 0;
                UserArg_U64 = 0;
            }

            /// <summary>
            /// The standard and the type are not checked, so a timecode with any standard or type
            /// but the 1970 default date and zero time counts as null. A non-zero user argument
            /// makes it non-null.
            /// </summary>
            public bool IsNull()
            {
                return Day_U8 == 1 && Month_U8 == 1 && Year_U16 == 1970
                    && Hour_U8 == 0 && Minute_U8 == 0 && Second_U8 == 0
                    && Frame_U8 == 0 && Parity_U8 == 0 && UserArg_U64 == 0;
            }

            public override string ToString()
            {
                string tcString = "?TC?";
                // The default string shows date and standard but not the user argument.
                LINX_TimecodeToString(ref this, true, true, false, out tcString);
                return tcString;
            }

            /// <summary>
            /// The third parameter is not passed on; the user argument is never shown by this
            /// overload.
            /// </summary>
            public string ToString(bool _ShowDate_B, bool _ShowStandard_B, bool _Duration_B)
            {
                string tcString = "?TC?";
                LINX_TimecodeToString(ref this, _ShowDate_B, _ShowStandard_B, false, out tcString);
                return tcString;
            }

            public override bool Equals(object obj)
            {
                return obj is LINX_TIMECODE && Equals((LINX_TIMECODE)obj);
            }

            public bool Equals(LINX_TIMECODE x)
            {
                bool isEqual = false;

                // UserArg_U64 is left out, so two timecodes differing only in user data compare
                // equal.
                if (x.TimecodeStandard_E == TimecodeStandard_E
                    && x.TimecodeType_E == TimecodeType_E
                    && x.Day_U8 == Day_U8
                    && x.Month_U8 == Month_U8
                    && x.Year_U16 == Year_U16
                    && x.Hour_U8 == Hour_U8
                    && x.Minute_U8 == Minute_U8
                    && x.Second_U8 == Second_U8
                    && x.Frame_U8 == Frame_U8
                    && x.Parity_U8 == Parity_U8)
                {
                    isEqual = true;
                }

                return isEqual;
            }

            public override int GetHashCode()
            {
                // UserArg_U64 is left out, as in Equals.
                return (Year_U16 << 16 | Month_U8 << 8 | Day_U8) ^ (Hour_U8 << 24 | Minute_U8 << 16 | Second_U8 << 8 | Frame_U8);
            }

            int IComparable.CompareTo(object _Object_O)
            {
                LINX_TIMECODE other = (LINX_TIMECODE)_Object_O;
                // Ordering is textual on ToString output, which includes date and standard, so it
                // follows the string layout rather than the time value.
                return string.Compare(ToString(), other.ToString());
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_CHANNEL_CONTROL_PARAM
        {
            /// <summary>
            /// Fields are read selectively by LINX_ManageLogicalChannel depending on the control
            /// operation.
            /// </summary>
            public LINX_TIMECODE Timecode_X;
            public LINX_ID ClipId_X;
            public uint DeferedTime_U32;
            public uint NbMultiChannel_U32;
            /// <summary>
            /// Holds up to LINX_LOGICAL_CHANNEL_SIZE (12) channels; NbMultiChannel_U32 says how
            /// many are meaningful.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_LOGICAL_CHANNEL_SIZE)]
            public LINX_LOGICAL_CHANNEL[] pMultiChannel_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public uint[] pArg_U32;
            /// <summary>
            /// ByValTStr inlines 256 characters. A longer string is cut to fit, with the last slot
            /// used by the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string pArg_c;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public uint[] pSpare_U32;

            public LINX_CHANNEL_CONTROL_PARAM(int _NotUsed_i)
            {
                Timecode_X = new LINX_TIMECODE(0);
                ClipId_X = new LINX_ID(0);
                DeferedTime_U32 = 0;
                NbMultiChannel_U32 = 0;
                pMultiChannel_E = new LINX_LOGICAL_CHANNEL[LINX_LOGICAL_CHANNEL_SIZE];
                pArg_U32 = new uint[8];
                pArg_c = "";
                pSpare_U32 = new uint[16];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_INITIALIZE_PARAM
        {
            public uint NbMaxLinxConnection_U32;
            public uint LogFlag_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] pLocalMtpcIpAddress_U8;
            public uint Spare1_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] pLocalGbe1IpAddress_U8;
            public uint Spare2_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] pLocalGbe2IpAddress_U8;
            public uint Spare3_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] pMulticastIpAddress_U8;
            public uint Spare4_U32;
            public uint PollingTimeOut_U32;
            public uint ConnectTimeout_U32;
            public uint HeartbeatTimeout_U32;
            public uint IoTimeout_U32;
            public uint DiscoverTimeout_U32;
            public uint SharedConnectTimeout_U32;
            public uint SharedHeartbeatTimeout_U32;
            public uint SharedNbMaxConnectRetry_U32;
            public uint NbMaxRetry_U32;
            public uint RetryTimeout_U32;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string pLogOutput_c;
            public uint NbMaxUdpStream_U32;
            public uint UdpStreamHeartbeatTimeout_U32;
            public uint LogicalChannelStateTransitionPollingTimeout_U32;
            public uint LogicalChannelStateTransitionPollingPeriod_U32;
            public uint PlaylistOperationStatePollingTimeout_U32;
            public uint PlaylistOperationStatePollingPeriod_U32;
            /// <summary>
            /// A C# bool marshals as a 4-byte value by default even inside a packed structure, so
            /// this field takes 4 bytes in the native layout.
            /// </summary>
            public bool ActivateEventCallback_B;
            public uint SerialNumber_U32;
            /// <summary>
            /// Credentials are inline 8-character buffers, so longer values are cut to fit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string pUserName_c;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string pPassword_c;
            public uint AppFlag_U32;
            public uint NbMaxEventToProcessPerPollingPeriod_U32;
            public uint SizeOfNotificationReceiveBuffer_U32;
            /// <summary>
            /// One byte followed by 3 spare bytes rounds the fields back to a 4-byte boundary
            /// before the uint spare array.
            /// </summary>
            public byte NonAggressiveCpuUsageMode_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] pSpare_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 124)]
            public uint[] pSpare_U32;

            /// <summary>
            /// All zeros means every option is left unset; which fallback the library uses for a
            /// zero timeout is decided natively.
            /// </summary>
            public LINX_INITIALIZE_PARAM(int _NotUsed_i)
            {
                NbMaxLinxConnection_U32 = 0;
                NbMaxUdpStream_U32 = 0;
                LogFlag_U32 = 0;
                pLocalMtpcIpAddress_U8 = new byte[4];
                Spare1_U32 = 0;
                pLocalGbe1IpAddress_U8 = new byte[4];
                Spare2_U32 = 0;
                pLocalGbe2IpAddress_U8 = new byte[4];
                Spare3_U32 = 0;
                pMulticastIpAddress_U8 = new byte[4];
                Spare4_U32 = 0;
                PollingTimeOut_U32 = 0;
                ConnectTimeout_U32 = 0;
                HeartbeatTimeout_U32 = 0;
                IoTimeout_U32 = 0;
                DiscoverTimeout_U32 = 0;
                SharedConnectTimeout_U32 = 0;
                SharedHeartbeatTimeout_U32 = 0;
                SharedNbMaxConnectRetry_U32 = 0;
                NbMaxRetry_U32 = 0;
                RetryTimeout_U32 = 0;
                UdpStreamHeartbeatTimeout_U32 = 0;
                LogicalChannelStateTransitionPollingTimeout_U32 = 0;
                LogicalChannelStateTransitionPollingPeriod_U32 = 0;
                PlaylistOperationStatePollingTimeout_U32 = 0;
                PlaylistOperationStatePollingPeriod_U32 = 0;
                ActivateEventCallback_B = false;
                SerialNumber_U32 = 0;
                pLogOutput_c = "";
                pUserName_c = "";
                pPassword_c = "";
                AppFlag_U32 = 0;
                NbMaxEventToProcessPerPollingPeriod_U32 = 0;
                SizeOfNotificationReceiveBuffer_U32 = 0;
                NonAggressiveCpuUsageMode_U8 = 0;
                pSpare_U8 = new byte[3];
                pSpare_U32 = new uint[124];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_PHYSICALCHANNEL_STATE
        {
            /// <summary>
            /// Version bytes are stored inline with no padding between them and the following uint,
            /// because of Pack=1.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] pProtocolVersion_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] pServerVersion_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] pMicroCodeVersion_U8;
            public uint Time_U32;
            public uint Capacity_U32;
            public byte PercentageCapacity_U8;
            public uint NbClip_U32;
            public byte PortStatus_U8;
            public byte SystemStatus_U8;
            public byte NumMachine_U8;
            public byte ErrorBits_U8;
            public uint NbPlayerLogicalChannel_U32;
            /// <summary>
            /// Per-channel id lists are LINX_LOGICAL_CHANNEL_SIZE long; the preceding count gives
            /// how many entries are valid.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_LOGICAL_CHANNEL_SIZE)]
            public byte[] pPlayerId_U8;
            public uint NbRecorderLogicalChannel_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_LOGICAL_CHANNEL_SIZE)]
            public byte[] pRecorderId_U8;
            public uint NbMixPlayerLogicalChannel_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_LOGICAL_CHANNEL_SIZE)]
            public byte[] pMixPlayerId_U8;

            public LINX_PHYSICALCHANNEL_STATE(int _NotUsed_i)
            {
                pProtocolVersion_U8 = new byte[2];
                pServerVersion_U8 = new byte[3];
                pMicroCodeVersion_U8 = new byte[2];
                Time_U32 = 0;
                Capacity_U32 = 0;
                PercentageCapacity_U8 = 0;
                NbClip_U32 = 0;
                PortStatus_U8 = 0;
                SystemStatus_U8 = 0;
                NumMachine_U8 = 0;
                ErrorBits_U8 = 0;
                NbPlayerLogicalChannel_U32 = 0;
                NbRecorderLogicalChannel_U32 = 0;
                NbMixPlayerLogicalChannel_U32 = 0;
                pPlayerId_U8 = new byte[LINX_LOGICAL_CHANNEL_SIZE];
                pRecorderId_U8 = new byte[LINX_LOGICAL_CHANNEL_SIZE];
                pMixPlayerId_U8 = new byte[LINX_LOGICAL_CHANNEL_SIZE];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_LOGICALCHANNEL_STATE
        {
            /// <summary>
            /// A 4-byte bool in the marshalled layout, as in LINX_INITIALIZE_PARAM.
            /// </summary>
            public bool Player_B;
            public byte Status_U8;
            public ushort After_U16;
            public ushort Before_U16;
            public LINX_TIMECODE LtcOnAir_X;
            public LINX_TIMECODE UsrOnAir_X;
            public uint TimeLeft_U32;
            public uint Time_U32;
            public byte Error_U8;
            public byte Event_U8;
            public byte State_U8;
            public ushort Speed_U16;
            public LINX_ID ClipIdOnAir_X;
            public byte AvspChannelId_U8;

            public LINX_LOGICALCHANNEL_STATE(int _NotUsed_i)
            {
                Player_B = false;
                Status_U8 = 0;
                After_U16 = 0;
                Before_U16 = 0;
                LtcOnAir_X = new LINX_TIMECODE(0);
                UsrOnAir_X = new LINX_TIMECODE(0);
                TimeLeft_U32 = 0;
                Time_U32 = 0;
                Error_U8 = 0;
                Event_U8 = 0;
                State_U8 = 0;
                Speed_U16 = 0;
                ClipIdOnAir_X = new LINX_ID(0);
                AvspChannelId_U8 = 0;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_LOGICALCHANNEL_STATE_EX
        {
            public LINX_LOGICAL_CHANNEL Channel_E;
            public byte Status_U8;
            public LINX_TIMECODE LtcOnAir_X;
            public LINX_TIMECODE UsrOnAir_X;
            public uint Time_U32;
            public byte Error_U8;
            public byte Event_U8;
            public byte State_U8;
            public ushort Speed_U16;
            public uint TimeLeft_U32;
            public ushort After_U16;
            public ushort Before_U16;
            /// <summary>
            /// Three on-air IDs per slot. The constructor allocates the arrays but leaves each
            /// LINX_ID with a null byte array, so they are usable only after the native side fills
            /// them.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_ID[] pTabClipIdOnAir_X;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_ID[] pTabPlsIdOnAir_X;
            public ushort PosNextElem_U16;
            public byte WaitOnSM_U8;
            public uint InternalLoopId_U32;
            public ushort InternalLoopNbRun_U16;
            public uint TimeUntilNextBreak_U32;
            public uint TimeUntilPlsEnd_U32;
            public byte GlobalLoop_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public uint[] pSpare_U32;

            public LINX_LOGICALCHANNEL_STATE_EX(int _NotUsed_i)
            {
                Channel_E = LINX_LOGICAL_CHANNEL.LINX_LOGICAL_NONE_CHANNEL;
                Status_U8 = 0;
                LtcOnAir_X = new LINX_TIMECODE(0);
                UsrOnAir_X = new LINX_TIMECODE(0);
                Time_U32 = 0;
                Error_U8 = 0;
                Event_U8 = 0;
                State_U8 = 0;
                Speed_U16 = 0;
                TimeLeft_U32 = 0;
                After_U16 = 0;
                Before_U16 = 0;
                pTabClipIdOnAir_X = new LINX_ID[3];
                pTabPlsIdOnAir_X = new LINX_ID[3];
                // MaxValue is used as the "none" marker for the next-element position and the loop
                // id, not zero.
                PosNextElem_U16 = ushort.MaxValue;
                WaitOnSM_U8 = 0;
                InternalLoopId_U32 = uint.MaxValue;
                InternalLoopNbRun_U16 = 0;
                TimeUntilNextBreak_U32 = 0;
                TimeUntilPlsEnd_U32 = 0;
                GlobalLoop_U8 = 0;
                pSpare_U32 = new uint[10];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_CHANNEL_STATISTICS
        {
            public uint NbTxError_U32;
            public uint NbRxError_U32;
            public uint NbNotifyMessage_U32;
            public uint NbNotifyMessageLostUdp_U32;
            public uint NbNotifyMessageLostSynchroDb_U32;
            public uint NbNotifyReSynchroDbError_U32;
            public uint NbDuplicateNotifyMessage_U32;
            public uint NbDbConnectRetry_U32;
            public uint NbDbConnectRetryMax_U32;
            public uint NbRetry_U32;
            public uint NbRetryMax_U32;
            public uint NbByteTx_U32;
            public uint NbByteRx_U32;
            public byte LastCmd1_U8;
            public byte LastCmd2_U8;
            public uint LastExecutionTime_U32;
            public uint MaxExecutionTime_U32;
            public byte LastNackError_U8;
            public byte LastNack1Error_U8;

            public LINX_CHANNEL_STATISTICS(int _NotUsed_i)
            {
                NbTxError_U32 = 0;
                NbRxError_U32 = 0;
                NbNotifyMessage_U32 = 0;
                NbNotifyMessageLostUdp_U32 = 0;
                NbNotifyMessageLostSynchroDb_U32 = 0;
                NbNotifyReSynchroDbError_U32 = 0;
                NbDuplicateNotifyMessage_U32 = 0;
                NbDbConnectRetry_U32 = 0;
                NbDbConnectRetryMax_U32 = 0;
                NbRetry_U32 = 0;
                NbRetryMax_U32 = 0;
                NbByteTx_U32 = 0;
                NbByteRx_U32 = 0;
                LastCmd1_U8 = 0;
                LastCmd2_U8 = 0;
                LastExecutionTime_U32 = 0;
                MaxExecutionTime_U32 = 0;
                LastNackError_U8 = 0;
                LastNack1Error_U8 = 0;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_CLIP_ARCHIVE_VALUES
        {
            /// <summary>
            /// The set flags select which archive statuses are applied: the clip flag, then one
            /// byte per essence in the same order as the essence status array.
            /// </summary>
            public byte SetClip_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] pSetEssences_U8;
            public uint ClipArchiveStatus_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public uint[] pEssencesArchiveStatus_U32;

            public LINX_CLIP_ARCHIVE_VALUES(int _NotUsed_i)
            {
                SetClip_U8 = 0;
                pSetEssences_U8 = new byte[3];
                pEssencesArchiveStatus_U32 = new uint[3];
                ClipArchiveStatus_U32 = 0;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_EVENT
        {
            public LINX_EVENTID EventId_E;
            public byte NumMachineSrc_U8;
            public byte NumMachineDst_U8;
            public byte ChannelIdSrc_U8;
            public byte Spare1_U8;
            public ushort ErrorCode_U16;
            public ushort Spare2_U16;
            public LINX_TIMECODE Tc1_X;
            public LINX_TIMECODE Tc2_X;
            /// <summary>
            /// Three IDs for the same clip; ToString reads index 1 as the LSM id, 0 as the UMID and
            /// 2 as the VarId.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_ID[] pClipId1_X;
            public LINX_ID ClipId2_X;
            public ushort Before_U16;
            public ushort After_U16;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] pChannelStatus_U8;
            /// <summary>
            /// 512 inline bytes of extra payload from the event; decode them with the
            /// LINX_Get*FromEvent helpers rather than directly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] pCClip_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public uint[] pUserBinary_U32;

            public LINX_EVENT(int _NotUsed_i)
            {
                EventId_E = LINX_EVENTID.LINX_EVENTID_NONE;
                NumMachineSrc_U8 = 0;
                NumMachineDst_U8 = 0;
                ChannelIdSrc_U8 = 0;
                Spare1_U8 = 0;
                ErrorCode_U16 = 0;
                Spare2_U16 = 0;
                Tc1_X = new LINX_TIMECODE(0);
                Tc2_X = new LINX_TIMECODE(0);
                // Each element is built with the int constructor so that every inner byte array
                // exists; a default LINX_ID would hold a null array.
                pClipId1_X = new LINX_ID[3];
                for (int index = 0; index < 3; index++)
                {
                    pClipId1_X[index] = new LINX_ID(0);
                }
                ClipId2_X = new LINX_ID(0);
                Before_U16 = 0;
                After_U16 = 0;
                pChannelStatus_U8 = new byte[4];
                pCClip_U8 = new byte[512];
                pUserBinary_U32 = new uint[32];
            }

            public override string ToString()
            {
                // The order of the format arguments differs from the array order: index 1 is
                // printed first as IdLsm.
                return string.Format(
                    "Event {0} on IdLsm {1} Umid {2} Var {3} Tc {4}",
                    EventId_E,
                    pClipId1_X[1],
                    pClipId1_X[0],
                    pClipId1_X[2],
                    Tc1_X);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_SYNCHRO_CALLBACK_PARAM
        {
            public LINX_DATABASEID DatabaseId_E;
            public uint NbRecordsInDb_U32;
            public uint Arg_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public uint[] pSpare_U32;

            public LINX_SYNCHRO_CALLBACK_PARAM(int _NotUsed_i)
            {
                // MAX is the initial "no database" value until the callback fills it.
                DatabaseId_E = LINX_DATABASEID.LINX_DATABASEID_MAX;
                NbRecordsInDb_U32 = 0;
                Arg_U32 = 0;
                pSpare_U32 = new uint[8];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_SERVERINFO
        {
            public uint Version_U32;
            /// <summary>
            /// The name is 32 inline characters, so longer names are cut to fit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string pName_c;
            /// <summary>
            /// Three addresses, one per IP interface (see LINX_IPINTERFACE_TYPE: MTPC, GBE1, GBE2).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_IPADDRESS[] pIpAddress_X;
            public uint MulticamVersion_U32;
            public uint uCodeVersion_U32;
            public uint SerialNumber_U32;
            public uint NumUser_U32;
            public uint NumMachineLocal_U32;
            public uint TypeMachine_U32;
            public uint TypeSdti_U32;
            public uint VideoStandard_U32;
            public uint AudioMode_U32;
            public uint CodecType_U32;
            public uint ConfigType_U32;
            public uint NbRemote_U32;
            public uint ChannelsBmp_U32;
            public uint BmpEssences_U32;
            public uint IntraBitRate_U32;
            public uint AuxCodec_U32;
            public uint AuxBitRate_U32;
            public uint LowResCodec_U32;
            public uint LowResBitRate_U32;
            public uint PlayersBmp_U32;
            public uint MixOnOnePlayersBmp_U32;
            public uint RecordersBmp_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public uint[] pSpare_U32;

            public LINX_SERVERINFO(int _NotUsed_i)
            {
                Version_U32 = 0;
                pName_c = "";
                pIpAddress_X = new LINX_IPADDRESS[3];
                for (int index = 0; index < 3; index++)
                {
                    pIpAddress_X[index] = new LINX_IPADDRESS(0);
                }
                MulticamVersion_U32 = 0;
                uCodeVersion_U32 = 0;
                SerialNumber_U32 = 0;
                NumUser_U32 = 0;
                NumMachineLocal_U32 = 0;
                TypeMachine_U32 = 0;
                TypeSdti_U32 = 0;
                VideoStandard_U32 = 0;
                AudioMode_U32 = 0;
                CodecType_U32 = 0;
                ConfigType_U32 = 0;
                NbRemote_U32 = 0;
                ChannelsBmp_U32 = 0;
                BmpEssences_U32 = 0;
                IntraBitRate_U32 = 0;
                AuxCodec_U32 = 0;
                AuxBitRate_U32 = 0;
                LowResCodec_U32 = 0;
                LowResBitRate_U32 = 0;
                PlayersBmp_U32 = 0;
                MixOnOnePlayersBmp_U32 = 0;
                RecordersBmp_U32 = 0;
                pSpare_U32 = new uint[4];
            }

            public override bool Equals(object obj)
            {
                return obj is LINX_SERVERINFO && Equals((LINX_SERVERINFO)obj);
            }

            public bool Equals(LINX_SERVERINFO x)
            {
                bool isEqual = false;

                // Spare fields are left out of the comparison.
                if (x.Version_U32 == Version_U32
                    && x.pName_c == pName_c
                    && x.MulticamVersion_U32 == MulticamVersion_U32
                    && x.uCodeVersion_U32 == uCodeVersion_U32
                    && x.SerialNumber_U32 == SerialNumber_U32
                    && x.NumUser_U32 == NumUser_U32
                    && x.NumMachineLocal_U32 == NumMachineLocal_U32
                    && x.TypeMachine_U32 == TypeMachine_U32
                    && x.TypeSdti_U32 == TypeSdti_U32
                    && x.VideoStandard_U32 == VideoStandard_U32
                    && x.AudioMode_U32 == AudioMode_U32
                    && x.CodecType_U32 == CodecType_U32
                    && x.ConfigType_U32 == ConfigType_U32
                    && x.NbRemote_U32 == NbRemote_U32
                    && x.ChannelsBmp_U32 == ChannelsBmp_U32
                    && x.BmpEssences_U32 == BmpEssences_U32
                    && x.IntraBitRate_U32 == IntraBitRate_U32
                    && x.AuxCodec_U32 == AuxCodec_U32
                    && x.AuxBitRate_U32 == AuxBitRate_U32
                    && x.LowResCodec_U32 == LowResCodec_U32
                    && x.LowResBitRate_U32 == LowResBitRate_U32
                    && x.PlayersBmp_U32 == PlayersBmp_U32
                    && x.MixOnOnePlayersBmp_U32 == MixOnOnePlayersBmp_U32
                    && x.RecordersBmp_U32 == RecordersBmp_U32)
                {
                    int index = 0;
                    // The loop bound is the other instance's array length; both arrays are assumed
                    // to hold 3 entries.
                    for (; index < x.pIpAddress_X.Length; index++)
                    {
                        if (!x.pIpAddress_X[index].Equals(pIpAddress_X[index]))
                        {
                            break;
                        }
                    }
                    isEqual = (index == x.pIpAddress_X.Length);
                }

                return isEqual;
            }

            public override int GetHashCode()
            {
                return (int)SerialNumber_U32 ^ (int)NumMachineLocal_U32;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_SERVERPLAYRECRIGHT
        {
            public LINX_SPIPPROTOCOL Protocol_E;
            public uint PortFlag_U32;
            public uint UserPlay_U32;
            public uint UserCtrlPlay_U32;
            public uint UserRec_U32;
            public uint UserCtrlRec_U32;
            public uint UserRes_U32;
            public uint UserCom_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public uint[] pSpare_U32;

            public LINX_SERVERPLAYRECRIGHT(int _NotUsed_i)
            {
                Protocol_E = LINX_SPIPPROTOCOL.LINX_SPIP_PROTOCOL_NOTUSED;
                PortFlag_U32 = 0;
                UserPlay_U32 = 0;
                UserCtrlPlay_U32 = 0;
                UserRec_U32 = 0;
                UserCtrlRec_U32 = 0;
                UserRes_U32 = 0;
                UserCom_U32 = 0;
                pSpare_U32 = new uint[8];
            }

            public override bool Equals(object obj)
            {
                return obj is LINX_SERVERPLAYRECRIGHT && Equals((LINX_SERVERPLAYRECRIGHT)obj);
            }

            public bool Equals(LINX_SERVERPLAYRECRIGHT x)
            {
                bool isEqual = false;

                // Spare fields are left out of the comparison.
                if (x.Protocol_E == Protocol_E
                    && x.PortFlag_U32 == PortFlag_U32
                    && x.UserPlay_U32 == UserPlay_U32
                    && x.UserCtrlPlay_U32 == UserCtrlPlay_U32
                    && x.UserRec_U32 == UserRec_U32
                    && x.UserCtrlRec_U32 == UserCtrlRec_U32
                    && x.UserRes_U32 == UserRes_U32
                    && x.UserCom_U32 == UserCom_U32)
                {
                    isEqual = true;
                }

                return isEqual;
            }

            public override int GetHashCode()
            {
                return (int)Protocol_E ^ (int)PortFlag_U32 ^ (int)UserPlay_U32 ^ (int)UserRec_U32;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_INFOPLAY
        {
            public LINX_LOGICAL_CHANNEL Channel_E;
            public byte Mode_U8;
            public byte State_U8;
            public LINX_TIMECODE TcTod_X;
            public LINX_TIMECODE TcUsr_X;
            public uint Field_U32;
            public ushort SpeedNum_U16;
            public ushort SpeedDen_U16;
            public byte ChannelLoop_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_ID[] pClipId_X;
            public uint RemainingTime_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_ID[] pPlaylistId_X;
            public ushort Position_U16;
            public uint InternalLoopId_U32;
            public ushort InternalLoopRun_U16;
            public uint ElemId_U32;
            public LINX_TIMECODE RegenTc_X;
            public byte StillMode_U8;
            public ushort NextPosition_U16;
            public uint NextElemId_U32;
            /// <summary>
            /// A 24-byte channel name kept as raw bytes rather than a string, so no encoding is
            /// applied; decode it explicitly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public byte[] pChannelName_C;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_ID[] pPrvClipId_X;
            public byte NextElemState_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public LINX_TIMECODE[] pSpareTc_X;
            /// <summary>
            /// The spare-id count reuses LINX_LOGICAL_CHANNEL_SIZE, so changing that constant also
            /// changes this structure's size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = LINX_LOGICAL_CHANNEL_SIZE)]
            public LINX_ID[] pSpareId_X;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 234)]
            public byte[] pSpare_U8;

            /// <summary>
            /// Every nested ID and timecode is built with its int constructor; this must stay
            /// complete or marshalling meets a null inline array.
            /// </summary>
            public LINX_INFOPLAY(int _Unused_i)
            {
                // LINX_LOGICAL_CHANNEL_MAX marks "no channel set" here, while LINX_INFOREC uses
                // LINX_LOGICAL_NONE_CHANNEL.
                Channel_E = LINX_LOGICAL_CHANNEL.LINX_LOGICAL_CHANNEL_MAX;
                Mode_U8 = 0;
                State_U8 = 0;
                TcTod_X = new LINX_TIMECODE(0);
                TcUsr_X = new LINX_TIMECODE(0);
                Field_U32 = 0;
                SpeedNum_U16 = 0;
                SpeedDen_U16 = 0;
                ChannelLoop_U8 = 0;
                pClipId_X = new LINX_ID[3];
                pPlaylistId_X = new LINX_ID[3];
                pPrvClipId_X = new LINX_ID[3];
                for (int index = 0; index < 3; index++)
                {
                    pClipId_X[index] = new LINX_ID(0);
                    pPlaylistId_X[index] = new LINX_ID(0);
                    pPrvClipId_X[index] = new LINX_ID(0);
                }
                RemainingTime_U32 = 0;
                Position_U16 = 0;
                InternalLoopId_U32 = 0;
                InternalLoopRun_U16 = 0;
                ElemId_U32 = 0;
                RegenTc_X = new LINX_TIMECODE(0);
                StillMode_U8 = 0;
                NextPosition_U16 = 0;
                NextElemId_U32 = 0;
                pChannelName_C = new byte[24];
                NextElemState_U8 = 0;
                pSpareTc_X = new LINX_TIMECODE[14];
                for (int index = 0; index < 14; index++)
                {
                    pSpareTc_X[index] = new LINX_TIMECODE(0);
                }
                pSpareId_X = new LINX_ID[LINX_LOGICAL_CHANNEL_SIZE];
                for (int index = 0; index < LINX_LOGICAL_CHANNEL_SIZE; index++)
                {
                    pSpareId_X[index] = new LINX_ID(0);
                }
                pSpare_U8 = new byte[234];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_INFOREC
        {
            public LINX_LOGICAL_CHANNEL Channel_E;
            public byte Status_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public LINX_ID[] pTrainId_X;
            public LINX_TIMECODE LastTcTod_X;
            public LINX_TIMECODE LastTcUsr_X;
            public uint LastField_U32;
            public byte TcPrimary_U8;
            public LINX_TIMECODE_TYPE TcType_E;
            public uint RemainingCapacity_U32;
            public uint TotalCapacity_U32;
            public byte CapacityPercentage_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public byte[] pChannelName_C;
            public byte NbAvChannels_U8;
            public uint FirstField_U32;
            /// <summary>
            /// 51 spare bytes keep the native size fixed.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
            public byte[] pSpare_U8;

            public LINX_INFOREC(int _Unused_i)
            {
                Channel_E = LINX_LOGICAL_CHANNEL.LINX_LOGICAL_NONE_CHANNEL;
                Status_U8 = 0;
                pTrainId_X = new LINX_ID[3];
                for (int index = 0; index < 3; index++)
                {
                    pTrainId_X[index] = new LINX_ID(0);
                }
                LastTcTod_X = new LINX_TIMECODE(0);
                LastTcUsr_X = new LINX_TIMECODE(0);
                LastField_U32 = 0;
                TcPrimary_U8 = 0;
                TcType_E = LINX_TIMECODE_TYPE.LINX_TIMECODE_TYPE_MAX;
                RemainingCapacity_U32 = 0;
                TotalCapacity_U32 = 0;
                CapacityPercentage_U8 = 0;
                pChannelName_C = new byte[24];
                NbAvChannels_U8 = 0;
                FirstField_U32 = 0;
                pSpare_U8 = new byte[51];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_INFOLTC
        {
            public LINX_TIMECODE AnalogLtcValue_X;
            public LINX_LTC_STATUS AnalogLtcStatus_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] pSpare_U8;

            public LINX_INFOLTC(int _Unused_i)
            {
                AnalogLtcValue_X = new LINX_TIMECODE(0);
                AnalogLtcStatus_E = LINX_LTC_STATUS.LINX_LTC_STATUS_SIGNAL;
                pSpare_U8 = new byte[100];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_CHANNELS_CONFIG
        {
            /// <summary>
            /// Per-function slots: up to 8 parallel protocol/DSP pairs. SizeConst needs an int,
            /// hence the casts below.
            /// </summary>
            public const uint cNbParallelChannels_U32 = 8;
            /// <summary>
            /// Declared for callers sizing channel-config arrays; nothing in this file uses it.
            /// </summary>
            public const uint cNbMaxChannels_U32 = 32;

            public LINX_CHANNEL_FUNC Function_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)cNbParallelChannels_U32)]
            public LINX_SPIPPROTOCOL[] pProtocol_E;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)cNbParallelChannels_U32)]
            public uint[] pDsp_U32;

            public LINX_CHANNELS_CONFIG(int _Unused_i)
            {
                pProtocol_E = new LINX_SPIPPROTOCOL[cNbParallelChannels_U32];
                pDsp_U32 = new uint[cNbParallelChannels_U32];
                for (int index = 0; index < cNbParallelChannels_U32; index++)
                {
                    pProtocol_E[index] = LINX_SPIPPROTOCOL.LINX_SPIP_PROTOCOL_NOTUSED;
                    pDsp_U32[index] = 0;
                }
                Function_E = LINX_CHANNEL_FUNC.LINX_CHANNEL_FUNC_NONE;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_SERVERPARAM
        {
            public uint Version_U32;
            public LINX_SERVERINFO ServerInfo_X;
            /// <summary>
            /// Eight play/record rights entries, one per physical port slot.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public LINX_SERVERPLAYRECRIGHT[] pLinxPlayRecRight_X;
            public uint ConfigType_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public uint[] pDummy_U32;

            public LINX_SERVERPARAM(int _NotUsed_i)
            {
                Version_U32 = 0;
                ServerInfo_X = new LINX_SERVERINFO(0);
                pLinxPlayRecRight_X = new LINX_SERVERPLAYRECRIGHT[8];
                for (int index = 0; index < 8; index++)
                {
                    pLinxPlayRecRight_X[index] = new LINX_SERVERPLAYRECRIGHT(0);
                }
                ConfigType_U32 = 0;
                pDummy_U32 = new uint[255];
            }

            public override bool Equals(object obj)
            {
                return obj is LINX_SERVERPARAM && Equals((LINX_SERVERPARAM)obj);
            }

            public bool Equals(LINX_SERVERPARAM x)
            {
                bool isEqual = false;

                // pDummy_U32 is left out of the comparison; rights are compared slot by slot over
                // the other instance's length.
                if (x.Version_U32 == Version_U32
                    && x.ConfigType_U32 == ConfigType_U32
                    && x.ServerInfo_X.Equals(ServerInfo_X))
                {
                    int index = 0;
                    for (; index < x.pLinxPlayRecRight_X.Length; index++)
                    {
                        if (!x.pLinxPlayRecRight_X[index].Equals(pLinxPlayRecRight_X[index]))
                        {
                            break;
                        }
                    }
                    isEqual = (index == x.pLinxPlayRecRight_X.Length);
                }

                return isEqual;
            }

            public override int GetHashCode()
            {
                return ServerInfo_X.GetHashCode();
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_SERVERCONFIGINFO
        {
            public uint ConfigId_U32;
            /// <summary>
            /// Name length is fixed by LINX_SERVERCONFIGINFO_MAX_NAME_LEN (32); this sets the
            /// 68-byte entry size used in LINX_GetListOfConfig.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)LINX_SERVERCONFIGINFO_MAX_NAME_LEN)]
            public string pConfigName_c;
            public uint CodecType_U32;
            public uint BitRate_U32;
            public uint NbIns_U32;
            public uint NbOuts_U32;
            public uint NbMonosPerChannel_U32;
            public uint VideoStandard_U32;
            public uint AudioMode_U32;

            public LINX_SERVERCONFIGINFO(int _NotUsed_i)
            {
                ConfigId_U32 = 0;
                pConfigName_c = "";
                CodecType_U32 = 0;
                BitRate_U32 = 0;
                NbIns_U32 = 0;
                NbOuts_U32 = 0;
                NbMonosPerChannel_U32 = 0;
                VideoStandard_U32 = 0;
                AudioMode_U32 = 0;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_SERVERCONFIGINFOEX
        {
            public uint ConfigId_U32;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)LINX_SERVERCONFIGINFO_MAX_NAME_LEN)]
            public string pConfigName_c;
            public uint NbIns_U32;
            public uint NbOuts_U32;
            public uint NbMonosPerChannel_U32;
            public uint VideoStandard_U32;
            public uint ConfigType_U32;
            public uint NbRemote_U32;
            public uint ChannelsBmp_U32;
            public uint BmpEssences_U32;
            public uint IntraCodec_U32;
            public uint IntraBitRate_U32;
            public uint AuxCodec_U32;
            public uint AuxBitRate_U32;
            public uint LowResCodec_U32;
            public uint LowResBitRate_U32;
            public uint PlayersBmp_U32;
            public uint MixOnOnePlayersBmp_U32;
            public uint RecordersBmp_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public uint[] pSpare_U32;

            public LINX_SERVERCONFIGINFOEX(int _NotUsed_i)
            {
                ConfigId_U32 = 0;
                pConfigName_c = "";
                NbIns_U32 = 0;
                NbOuts_U32 = 0;
                NbMonosPerChannel_U32 = 0;
                VideoStandard_U32 = 0;
                ConfigType_U32 = 0;
                NbRemote_U32 = 0;
                ChannelsBmp_U32 = 0;
                BmpEssences_U32 = 0;
                IntraCodec_U32 = 0;
                IntraBitRate_U32 = 0;
                AuxCodec_U32 = 0;
                AuxBitRate_U32 = 0;
                LowResCodec_U32 = 0;
                LowResBitRate_U32 = 0;
                PlayersBmp_U32 = 0;
                MixOnOnePlayersBmp_U32 = 0;
                RecordersBmp_U32 = 0;
                pSpare_U32 = new uint[17];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_EVENT_PARAM
        {
            public uint Ticket_U32;
            public uint Flag_U32;
            /// <summary>
            /// IntPtr fields are 4 bytes in a 32-bit process and 8 in a 64-bit one, so this
            /// structure's size depends on bitness; the 32- and 64-bit native libraries each expect
            /// their own size.
            /// </summary>
            public IntPtr pChannelConnectionId;
            public LINX_SPIPPORT DspId_E;
            /// <summary>
            /// The extra-data pointers reference native memory owned by the library; read them only
            /// inside the callback.
            /// </summary>
            public IntPtr pExtraEventData1_U8;
            public IntPtr pExtraEventData2_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            public uint[] pSpare_U32;

            public LINX_EVENT_PARAM(int _NotUsed_i)
            {
                Ticket_U32 = 0;
                Flag_U32 = 0;
                pChannelConnectionId = IntPtr.Zero;
                DspId_E = LINX_SPIPPORT.LINX_SPIP_PORT_CTRL1;
                pExtraEventData1_U8 = IntPtr.Zero;
                pExtraEventData2_U8 = IntPtr.Zero;
                pSpare_U32 = new uint[14];
            }

            public override string ToString()
            {
                return string.Format(
                    "EventParam Ticket {0} Flag 0x{1:X8} Dsp {2}",
                    Ticket_U32,
                    Flag_U32,
                    DspId_E);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_PLAYLISTELEMENTOPPARAM
        {
            /// <summary>
            /// A 4-byte bool in the marshalled layout.
            /// </summary>
            public bool Update_B;
            public uint StartPosition_U32;
            public uint StopPosition_U32;
            public uint LoopCnt_U32;
            public uint LoopId_U32;
            public uint MassUserArg_U32;
            public uint MassPlaylistNumber_U32;
            public uint NbMassOperation_U32;
            /// <summary>
            /// 1024 positions inline, about 4 KB; only the first NbMassOperation_U32 are
            /// meaningful.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public uint[] pMassOperationPosition_U32;
            public uint Flag_U32;
            public uint SortCriterion_U32;
            public uint MergePlaylistNumber_U32;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 125)]
            public uint[] pSpare_U32;

            public LINX_PLAYLISTELEMENTOPPARAM(int _NotUsed_i)
            {
                Update_B = false;
                StartPosition_U32 = 0;
                StopPosition_U32 = 0;
                LoopCnt_U32 = 0;
                LoopId_U32 = 0;
                MassUserArg_U32 = 0;
                MassPlaylistNumber_U32 = 0;
                NbMassOperation_U32 = 0;
                pMassOperationPosition_U32 = new uint[1024];
                Flag_U32 = 0;
                SortCriterion_U32 = 0;
                MergePlaylistNumber_U32 = 0;
                pSpare_U32 = new uint[125];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_PLAYLISTOPENPARAM
        {
            public LINX_PLAYLIST_OPENMODE OpenMode_E;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string pName_c;
            public LINX_ID VarId_X;
            public byte RegenMode_U8;
            public LINX_TIMECODE TcRegen_X;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public uint[] pSpare_U32;

            public LINX_PLAYLISTOPENPARAM(int _NotUsed_i)
            {
                OpenMode_E = LINX_PLAYLIST_OPENMODE.LINX_PLAYLIST_OPENMODE_CREATEALWAYS;
                pName_c = "";
                VarId_X = new LINX_ID(0);
                RegenMode_U8 = 0;
                TcRegen_X = new LINX_TIMECODE(0);
                pSpare_U32 = new uint[16];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_PLAYLISTPRELOADPARAM
        {
            public LINX_ID PlaylistId_X;
            public uint PreloadPlaylistElement_U32;
            public LINX_TIMECODE Tc_X;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public uint[] pSpare_U32;

            public LINX_PLAYLISTPRELOADPARAM(int _NotUsed_i)
            {
                PlaylistId_X = new LINX_ID(0);
                PreloadPlaylistElement_U32 = 0;
                Tc_X = new LINX_TIMECODE(0);
                pSpare_U32 = new uint[16];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_TAG
        {
            public LINX_TAG_TYPE Type_E;
            public LINX_TIMECODE Tc_X;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public byte[] pParam_U8;

            public LINX_TAG(int _NotUsed_i)
            {
                Type_E = LINX_TAG_TYPE.LINX_TAG_TYPE_UNDEFINED;
                Tc_X = new LINX_TIMECODE(0);
                pParam_U8 = new byte[64];
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LINX_PUSHCLIPINFO
        {
            public uint Ticket_U32;
            public uint Percentage_U32;
            public LINX_PUSHCLIP_STATUS Status_E;
            /// <summary>
            /// Only 8 bytes of each ID are kept here, not a full LINX_ID.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] pIdSource_U8;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] pIdDest_U8;

            public LINX_PUSHCLIPINFO(int _NotUsed_i)
            {
                Ticket_U32 = 0;
                Percentage_U32 = 0;
                Status_E = LINX_PUSHCLIP_STATUS.LINX_PUSHCLIP_UNKNOWN;
                pIdSource_U8 = new byte[8];
                pIdDest_U8 = new byte[8];
            }
        }

        #endregion Structures

        #region Delegates

        /// <summary>
        /// Called from native code, usually on a library thread. The return value goes back to the
        /// library; keep the delegate instance referenced for as long as it is registered.
        /// </summary>
        public delegate uint LINX_EVENT_CALLBACK(
            ref LINX_EVENT _pLinxEvent_X,
            ref LINX_EVENT_PARAM _pLinxEventParam_X,
            IntPtr _pNotifyUserArg);

        /// <summary>
        /// Invoked once the database synchronisation started by LINX_SynchronizeDatabaseCB replies.
        /// </summary>
        public delegate uint LINX_SYNCHRODB_CALLBACK(
            ref LINX_SYNCHRO_CALLBACK_PARAM _pCallbackParams_X,
            IntPtr _pSynchroUserArg);

        #endregion Delegates

        #region Enumerations

        public enum IPINTERFACE_TYPE : uint
        {
            IPINTERFACE_TYPE_MTPC = 0,
            IPINTERFACE_TYPE_GBE1 = 1,
            IPINTERFACE_TYPE_GBE2 = 2,
            IPINTERFACE_TYPE_MAX = 3,
            /// <summary>
            /// The 0xFFFFFFFF members used throughout these enums force the native enum to 32 bits
            /// so sizes match; they are not valid values to send.
            /// </summary>
            IPINTERFACE_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_AUDIOEFFECTTYPE : uint
        {
            LINX_AUDIOEFFECTTYPE_NONE = 0,
            LINX_AUDIOEFFECTTYPE_MICROMIX = 1,
            LINX_AUDIOEFFECTTYPE_HARDCUT = 2,
            LINX_AUDIOEFFECTTYPE_MIX = 3,
            LINX_AUDIOEFFECTTYPE_CUT = 4,
            LINX_AUDIOEFFECTTYPE_MIXAFTERBORNEOUT = 5,
            LINX_AUDIOEFFECTTYPE_FADETOMUTE = 6,
            LINX_AUDIOEFFECTTYPE_FADEFROMMUTE = 7,
            LINX_AUDIOEFFECTTYPE_FADETOFROMMUTE = 8,
            LINX_AUDIOEFFECTTYPE_MAX = 9,
            LINX_AUDIOEFFECTTYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_AUDIO_CHANNEL : uint
        {
            LINX_AUDIO_CHANNEL_MUTE = 0,
            LINX_AUDIO_CHANNEL_1 = 1,
            LINX_AUDIO_CHANNEL_2 = 2,
            LINX_AUDIO_CHANNEL_3 = 3,
            LINX_AUDIO_CHANNEL_4 = 4,
            LINX_AUDIO_CHANNEL_5 = 5,
            LINX_AUDIO_CHANNEL_6 = 6,
            LINX_AUDIO_CHANNEL_7 = 7,
            LINX_AUDIO_CHANNEL_8 = 8,
            LINX_AUDIO_CHANNEL_9 = 9,
            LINX_AUDIO_CHANNEL_10 = 10,
            LINX_AUDIO_CHANNEL_11 = 11,
            LINX_AUDIO_CHANNEL_12 = 12,
            LINX_AUDIO_CHANNEL_13 = 13,
            LINX_AUDIO_CHANNEL_14 = 14,
            LINX_AUDIO_CHANNEL_15 = 15,
            LINX_AUDIO_CHANNEL_16 = 16,
            LINX_AUDIO_CHANNEL_17 = 17,
            LINX_AUDIO_CHANNEL_18 = 18,
            LINX_AUDIO_CHANNEL_19 = 19,
            LINX_AUDIO_CHANNEL_20 = 20,
            LINX_AUDIO_CHANNEL_21 = 21,
            LINX_AUDIO_CHANNEL_22 = 22,
            LINX_AUDIO_CHANNEL_23 = 23,
            LINX_AUDIO_CHANNEL_24 = 24,
            LINX_AUDIO_CHANNEL_25 = 25,
            LINX_AUDIO_CHANNEL_26 = 26,
            LINX_AUDIO_CHANNEL_27 = 27,
            LINX_AUDIO_CHANNEL_28 = 28,
            LINX_AUDIO_CHANNEL_29 = 29,
            LINX_AUDIO_CHANNEL_30 = 30,
            LINX_AUDIO_CHANNEL_31 = 31,
            LINX_AUDIO_CHANNEL_32 = 32,
            LINX_AUDIO_CHANNEL_MAX = 33,
            LINX_AUDIO_CHANNEL_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_CFG_MODE : uint
        {
            LINX_CFG_MODE_MULTICAM_LSM = 0,
            LINX_CFG_MODE_XSENSE = 1,
            LINX_CFG_MODE_LSM_REPLAY_ONLY = 2,
            LINX_CFG_MODE_SPORT_LIGHT = 3,
            LINX_CFG_MODE_SERVER = 4,
            LINX_CFG_MODE_SPOTBOX = 5,
            LINX_CFG_MODE_VIDEO_DELAY = 6,
            LINX_CFG_MODE_2CH_VTR = 7,
            LINX_CFG_MODE_NEXT = 8,
        }

        public enum LINX_CHANNEL_CONTROL_OP : uint
        {
            LINX_CHANNEL_CONTROL_STOP = 0,
            LINX_CHANNEL_CONTROL_START = 1,
            LINX_CHANNEL_CONTROL_PAUSE = 2,
            LINX_CHANNEL_CONTROL_LIVE = 3,
            LINX_CHANNEL_CONTROL_GOTOTIMECODE = 4,
            LINX_CHANNEL_CONTROL_JUMPINPLAYLIST = 5,
            LINX_CHANNEL_CONTROL_JUMPINELEMENT = 6,
            LINX_CHANNEL_CONTROL_CHANGESPEED = 7,
            LINX_CHANNEL_CONTROL_SKIPNEXTELEMENT = 8,
            LINX_CHANNEL_CONTROL_GOTONEXTELEMENT = 9,
            LINX_CHANNEL_CONTROL_FIELDTOTC = 10,
            LINX_CHANNEL_CONTROL_TCTOFIELD = 11,
            LINX_CHANNEL_CONTROL_SHOWHIDEOSD = 12,
            LINX_CHANNEL_CONTROL_SETOSDPARAM = 13,
            LINX_CHANNEL_CONTROL_DEFINEOSD = 14,
            LINX_CHANNEL_CONTROL_SETNAME = 15,
            LINX_CHANNEL_CONTROL_GETNAME = 16,
            LINX_CHANNEL_CONTROL_SET_LOOP = 17,
            LINX_CHANNEL_CONTROL_GPI_TRANSPORT_IN = 18,
            LINX_CHANNEL_CONTROL_CANCEL_DEFERRED_COMMANDS = 19,
            LINX_CHANNEL_CONTROL_MAX = 20,
            LINX_CHANNEL_CONTROL_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_CHANNEL_FUNC : uint
        {
            LINX_CHANNEL_FUNC_NONE = 0,
            LINX_CHANNEL_FUNC_PLAYER = 1,
            LINX_CHANNEL_FUNC_RECORDER = 2,
            LINX_CHANNEL_FUNC_MAX = 3,
            LINX_CHANNEL_FUNC_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_CHANNEL_OPENMODE : uint
        {
            LINX_CHANNEL_OPENMODE_NORMALMODE = 0,
            /// <summary>
            /// Values are not sequential: 128 is the recorder free-run flag, while 1 and 2 are
            /// player modes.
            /// </summary>
            LINX_CHANNEL_OPENMODE_RECORDER_TCFREERUN = 128,
            LINX_CHANNEL_OPENMODE_PLAYER_LOCKEDMODE = 1,
            LINX_CHANNEL_OPENMODE_PLAYER_DONOTSTOP = 2,
            LINX_CHANNEL_OPENMODE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_CLIPSTATUS : ushort
        {
            /// <summary>
            /// CREATION_MASK (31) covers bits 0 to 4, from INCREATION (1) to RECORDINPROGRESS (16).
            /// For example, (status &amp; 31) == 2 means only ONDISK is set among those bits.
            /// </summary>
            LINX_CLIPSTATUS_CREATION_MASK = 31,
            LINX_CLIPSTATUS_INCREATION = 1,
            LINX_CLIPSTATUS_ONDISK = 2,
            LINX_CLIPSTATUS_NOPROTECT = 4,
            LINX_CLIPSTATUS_TRAINVALID = 8,
            LINX_CLIPSTATUS_RECORDINPROGRESS = 16,
            LINX_CLIPSTATUS_CREATEDFORENGINETL = 32,
            LINX_CLIPSTATUS_DUALSTREAM = 64,
            LINX_CLIPSTATUS_3DMODE = 128,
            LINX_CLIPSTATUS_ENCODINGBITLENGTHLOW = 256,
            LINX_CLIPSTATUS_ENCODINGBITLENGTHHIGH = 512,
            LINX_CLIPSTATUS_CREATEDFOREDITREC = 1024,
            LINX_CLIPSTATUS_DNX_HD10BITS = 2048,
            /// <summary>
            /// The ushort base keeps this enum 16 bits wide, matching a 16-bit status field.
            /// </summary>
            LINX_CLIPSTATUS_ALIGNON16BITS = 0xFFFF,
        }

        /// <summary>
        /// The docs describe these archive flags as mutually exclusive even though the enum carries
        /// [Flags].
        /// </summary>
        [Flags]
        public enum LINX_CLIP_ARCHIVE_STATUS : uint
        {
            LINX_CLIP_ARCHIVE_STATUS_NONE = 0,
            LINX_CLIP_ARCHIVE_STATUS_TO_ARCHIVE = 1,
            LINX_CLIP_ARCHIVE_STATUS_ARCHIVED = 2,
            LINX_CLIP_ARCHIVE_STATUS_ARCHIVED_BY_ANY_XFILE = 4,
            LINX_CLIP_ARCHIVE_STATUS_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_CMDID : uint
        {
            LINX_CMD_SERVERPARAM = 0,
            LINX_CMD_CONSOLEDATA = 1,
            LINX_CMD_OPENDSPPORT = 2,
            LINX_CMD_CLOSEDSPPORT = 3,
            LINX_CMD_SNMPDATA = 4,
            LINX_CMD_RESET = 5,
            LINX_CMD_HEARTBEAT = 6,
            LINX_CMD_MAX = 7,
            LINX_CMD_NONE = 8,
            /// <summary>
            /// NONE (8) is placed after MAX (7), so a "value &lt; MAX" check treats NONE as out of
            /// range.
            /// </summary>
            LINX_CMD_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_DATABASEID : uint
        {
            LINX_DATABASEID_CLIP = 0,
            LINX_DATABASEID_RAWPLAYLIST = 1,
            LINX_DATABASEID_PLAYLIST = 2,
            LINX_DATABASEID_PLAYLIST_ELEMENT = 3,
            LINX_DATABASEID_MACHINE = 4,
            LINX_DATABASEID_TCTABLE = 5,
            LINX_DATABASEID_CUEPOINT = 6,
            LINX_DATABASEID_MAX = 7,
            LINX_DATABASEID_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_EVENTID : uint
        {
            LINX_EVENTID_NONE = 0,
            LINX_EVENTID_CLIPADDED = 1,
            LINX_EVENTID_CLIPREMOVED = 2,
            LINX_EVENTID_CLIPRENAMED = 3,
            LINX_EVENTID_CLIPPROTECTED = 4,
            LINX_EVENTID_CLIPUNPROTECTED = 5,
            LINX_EVENTID_CLIPUPDATED = 6,
            LINX_EVENTID_DELETEALLCLIP = 7,
            LINX_EVENTID_MOVECLIP = 8,
            LINX_EVENTID_UPDATEALLCLIP = 9,
            LINX_EVENTID_TCTABLECHANGED = 10,
            LINX_EVENTID_ENDOFGROWINGCLIPCREATION = 11,
            LINX_EVENTID_NOTIFYNEWMACHINE = 12,
            LINX_EVENTID_NOTIFYDISCONNECTEDMACHINE = 13,
            LINX_EVENTID_SDTIDISCONNECTION = 14,
            LINX_EVENTID_DATALOST = 15,
            LINX_EVENTID_BADSERIALNUMBER = 16,
            LINX_EVENTID_BADNETNUMBER = 17,
            LINX_EVENTID_BADNETVERSION = 18,
            LINX_EVENTID_DATABASEBADSIZE = 19,
            LINX_EVENTID_INFOMACHINECHANGED = 20,
            LINX_EVENTID_ADDCLIPFAILED = 21,
            LINX_EVENTID_DELETECLIPFAILED = 22,
            LINX_EVENTID_RENAMECLIPFAILED = 23,
            LINX_EVENTID_PROTECTCLIPFAILED = 24,
            LINX_EVENTID_UNPROTECTCLIPFAILED = 25,
            LINX_EVENTID_UPDATECLIPFAILED = 26,
            LINX_EVENTID_DELETEALLCLIPFAILED = 27,
            LINX_EVENTID_MOVECLIPFAILED = 28,
            LINX_EVENTID_UPDATEALLCLIPFAILED = 29,
            LINX_EVENTID_TIMECODEFAILED = 30,
            LINX_EVENTID_CHANNELSTATUSCHANGED = 31,
            LINX_EVENTID_CHANNELSTATECHANGED = 32,
            LINX_EVENTID_CHANNELERROR = 33,
            LINX_EVENTID_CHANNELEVENT = 34,
            LINX_EVENTID_NOTIFYHEARTBEAT = 35,
            LINX_EVENTID_FULL = 36,
            LINX_EVENTID_CLEARPLST = 37,
            LINX_EVENTID_PLSTINSERTELEMENT = 38,
            LINX_EVENTID_PLSTMODIFYELEMENT = 39,
            LINX_EVENTID_PLSTMODIFYALLELEMENT = 40,
            LINX_EVENTID_PLSTMODIFYHEADER = 41,
            LINX_EVENTID_PLSTMASSMOVEELEMENT = 42,
            LINX_EVENTID_PLSTMASSREMOVEELEMENT = 43,
            LINX_EVENTID_USERCONFIGCHANGED = 44,
            LINX_EVENTID_PUSHCLIPSTARTED = 45,
            LINX_EVENTID_PUSHCLIPENDED = 46,
            LINX_EVENTID_CLEARTIMELINE = 47,
            LINX_EVENTID_SDTICONNECTION = 48,
            LINX_EVENTID_LSMT = 49,
            LINX_EVENTID_INFOPLAY = 50,
            LINX_EVENTID_INFOREC = 51,
            LINX_EVENTID_PLSTMAKELOCENDED = 52,
            LINX_EVENTID_MULTICAMCONFIGCHANGED = 53,
            LINX_EVENTID_MOVECLIP_STARTED = 54,
            LINX_EVENTID_ADDCLIP_STARTED = 55,
            LINX_EVENTID_KWD_CHANGED = 56,
            LINX_EVENTID_CLEARPLSTFAILED = 57,
            LINX_EVENTID_INFOLTC = 58,
            LINX_EVENTID_CUEPOINTADDED = 59,
            LINX_EVENTID_CUEPOINTREMOVED = 60,
            LINX_EVENTID_CUEPOINTUPDATED = 61,
            LINX_EVENTID_CUEPOINTUSERCLEAR = 62,
            LINX_EVENTID_CHANNELCONTROLCHANGE = 63,
            LINX_EVENTID_MAX = 64,
            LINX_EVENTID_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_EVENT_FAMILY : uint
        {
            LINX_EVENTFAM_CLIP_DB = 0,
            LINX_EVENTFAM_PLSTHEADER_DB = 1,
            LINX_EVENTFAM_PLSTELEM_DB = 2,
            LINX_EVENTFAM_MACHINE_DB = 3,
            LINX_EVENTFAM_TCJUMP_DB = 4,
            LINX_EVENTFAM_FAILEDOP = 5,
            LINX_EVENTFAM_CHANNEL = 6,
            LINX_EVENTFAM_MISC = 7,
            LINX_EVENTFAM_LSMTOP = 8,
            LINX_EVENTFAM_CUEPOINT_DB = 9,
            LINX_EVENTFAM_ALL = 10,
            LINX_EVENTFAM_MAX = 11,
            LINX_EVENTFAM_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_GPI_TYPE : uint
        {
            LINX_GPI_TYPE_UNDEFINED = 0,
            LINX_GPI_TYPE_PULSE_HIGH = 1,
            LINX_GPI_TYPE_PULSE_LOW = 2,
            LINX_GPI_TYPE_LEVEL_HIGH = 3,
            LINX_GPI_TYPE_LEVEL_LOW = 4,
            LINX_GPI_TYPE_MAX = 5,
            LINX_GPI_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_ID_TYPE : uint
        {
            LINX_ID_TYPE_UMID = 0,
            LINX_ID_TYPE_LSM = 1,
            LINX_ID_TYPE_VAR = 2,
            LINX_ID_TYPE_MCH = 3,
            LINX_ID_TYPE_PLAYLIST = 4,
            LINX_ID_TYPE_PLAYLISTELEM = 5,
            LINX_ID_TYPE_MAX = 6,
            LINX_ID_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_IPINTERFACE_TYPE : uint
        {
            LINX_IPINTERFACE_TYPE_MTPC = 0,
            LINX_IPINTERFACE_TYPE_GBE1 = 1,
            LINX_IPINTERFACE_TYPE_GBE2 = 2,
            LINX_IPINTERFACE_TYPE_MAX = 3,
            LINX_IPINTERFACE_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_LOGICAL_CHANNEL : uint
        {
            LINX_LOGICAL_PLAYER_CHANNEL_1 = 0,
            LINX_LOGICAL_PLAYER_CHANNEL_2 = 1,
            LINX_LOGICAL_PLAYER_CHANNEL_3 = 2,
            LINX_LOGICAL_PLAYER_CHANNEL_4 = 3,
            LINX_LOGICAL_PLAYER_CHANNEL_5 = 4,
            LINX_LOGICAL_PLAYER_CHANNEL_6 = 5,
            LINX_LOGICAL_PLAYER_CHANNEL_7 = 6,
            LINX_LOGICAL_PLAYER_CHANNEL_8 = 7,
            LINX_LOGICAL_PLAYER_CHANNEL_9 = 8,
            LINX_LOGICAL_PLAYER_CHANNEL_10 = 9,
            LINX_LOGICAL_PLAYER_CHANNEL_11 = 10,
            LINX_LOGICAL_PLAYER_CHANNEL_12 = 11,
            /// <summary>
            /// Player, mix-player and recorder channels occupy separate ranges, 0 to 11, 256 to 267
            /// and 4096 to 4107; the kind can be told by range, for example 4099 is recorder 4.
            /// </summary>
            LINX_LOGICAL_MIXPLAYER_CHANNEL_1 = 256,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_2 = 257,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_3 = 258,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_4 = 259,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_5 = 260,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_6 = 261,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_7 = 262,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_8 = 263,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_9 = 264,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_10 = 265,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_11 = 266,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_12 = 267,
            LINX_LOGICAL_RECORDER_CHANNEL_1 = 4096,
            LINX_LOGICAL_RECORDER_CHANNEL_2 = 4097,
            LINX_LOGICAL_RECORDER_CHANNEL_3 = 4098,
            LINX_LOGICAL_RECORDER_CHANNEL_4 = 4099,
            LINX_LOGICAL_RECORDER_CHANNEL_5 = 4100,
            LINX_LOGICAL_RECORDER_CHANNEL_6 = 4101,
            LINX_LOGICAL_RECORDER_CHANNEL_7 = 4102,
            LINX_LOGICAL_RECORDER_CHANNEL_8 = 4103,
            LINX_LOGICAL_RECORDER_CHANNEL_9 = 4104,
            LINX_LOGICAL_RECORDER_CHANNEL_10 = 4105,
            LINX_LOGICAL_RECORDER_CHANNEL_11 = 4106,
            LINX_LOGICAL_RECORDER_CHANNEL_12 = 4107,
            /// <summary>
            /// Values from 65536 up are markers, not channels to open.
            /// </summary>
            LINX_LOGICAL_NONE_CHANNEL = 65536,
            LINX_LOGICAL_PLAYER_CHANNEL_MAX = 65537,
            LINX_LOGICAL_RECORDER_CHANNEL_MAX = 65538,
            LINX_LOGICAL_MIXPLAYER_CHANNEL_MAX = 65539,
            LINX_LOGICAL_NBCHANNEL = 65540,
            LINX_LOGICAL_CHANNEL_MAX = 65541,
            LINX_LOGICAL_CHANNEL_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_LTC_STATUS : uint
        {
            LINX_LTC_STATUS_SIGNAL = 0,
            LINX_LTC_STATUS_FREERUN = 1,
            LINX_LTC_STATUS_MAX = 2,
            LINX_LTC_STATUS_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_OPTION : uint
        {
            LINX_OPTION_GUARDBAND = 0,
            LINX_OPTION_TIMECODEWORKINGMODE = 1,
            LINX_OPTION_MAX = 2,
            LINX_OPTION_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_PARAMID : uint
        {
            /// <summary>
            /// Each table's ids share a thousands block (clip 2000s, playlist header 3000s and so
            /// on). The *_FIRST and *_LAST members repeat real values, and all *_UNKNOWN are 0, so
            /// the enum has duplicate values and reverse lookup by value gives any of the duplicate
            /// names.
            /// </summary>
            LINX_PARAMID_FIRST = 1000,
            LINX_PARAMID_UNKNOWN = 0,
            LINX_PARAMID_DBGINTEGER = 1000,
            LINX_PARAMID_DBGSTRING = 1001,
            LINX_PARAMID_DBGTIMECODE = 1002,
            LINX_PARAMID_DBGCLIPID1 = 1003,
            LINX_PARAMID_DBGCLIPID2 = 1004,
            LINX_PARAMID_DBGCLIPID3 = 1005,
            LINX_PARAMID_LAST = 1005,
            LINX_PARAMID_CLIP_FIRST = 2000,
            LINX_PARAMID_CLIP_UNKNOWN = 0,
            LINX_PARAMID_CLIP_CLIPVERSION = 2000,
            LINX_PARAMID_CLIP_STATUS = 2001,
            LINX_PARAMID_CLIP_CLIPNAME = 2002,
            LINX_PARAMID_CLIP_SHORTIN = 2003,
            LINX_PARAMID_CLIP_SHORTOUT = 2004,
            LINX_PARAMID_CLIP_OFFSETTC = 2005,
            LINX_PARAMID_CLIP_USERBITS = 2006,
            LINX_PARAMID_CLIP_SESSION = 2007,
            LINX_PARAMID_CLIP_STATUSXFILE = 2008,
            LINX_PARAMID_CLIP_FILLANDKEYTYPE = 2009,
            LINX_PARAMID_CLIP_UNICODEFLAG = 2010,
            LINX_PARAMID_CLIP_FILLANDKEY = 2011,
            LINX_PARAMID_CLIP_KEYWORD1 = 2012,
            LINX_PARAMID_CLIP_KEYWORD2 = 2013,
            LINX_PARAMID_CLIP_KEYWORD3 = 2014,
            LINX_PARAMID_CLIP_KEYWORD4 = 2015,
            LINX_PARAMID_CLIP_KEYWORD5 = 2016,
            LINX_PARAMID_CLIP_CLIPID = 2017,
            LINX_PARAMID_CLIP_NUMCLIPLSM = 2018,
            LINX_PARAMID_CLIP_LOCKUSER = 2019,
            LINX_PARAMID_CLIP_IDMATERIAL = 2020,
            LINX_PARAMID_CLIP_CLIPIDSOURCE = 2021,
            LINX_PARAMID_CLIP_CLIPNAMESOURCE = 2022,
            LINX_PARAMID_CLIP_OFFSETREF = 2023,
            LINX_PARAMID_CLIP_CAMERA = 2024,
            LINX_PARAMID_CLIP_NUMMACHINE = 2025,
            LINX_PARAMID_CLIP_IN = 2026,
            LINX_PARAMID_CLIP_OUT = 2027,
            LINX_PARAMID_CLIP_SEQ = 2028,
            LINX_PARAMID_CLIP_NUMMACHINESOURCE = 2029,
            LINX_PARAMID_CLIP_ASPECTRATIO = 2030,
            LINX_PARAMID_CLIP_VIDEOFORMAT = 2031,
            LINX_PARAMID_CLIP_TYPE_TC_USR = 2032,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONTYPE = 2033,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONRATE = 2034,
            LINX_PARAMID_CLIP_NBCHANNELAV = 2035,
            LINX_PARAMID_CLIP_VARID = 2036,
            LINX_PARAMID_CLIP_VARIDSIZE = 2037,
            LINX_PARAMID_CLIP_TIMECODE_USR_SOURCE = 2038,
            LINX_PARAMID_CLIP_TIMECODE_LTC_SOURCE = 2039,
            LINX_PARAMID_CLIP_TIMECODE_USR_CURRENT = 2040,
            LINX_PARAMID_CLIP_TIMECODE_LTC_CURRENT = 2041,
            LINX_PARAMID_CLIP_BITPROTECT = 2042,
            LINX_PARAMID_CLIP_SOURCE_PRIMARY_TC = 2043,
            LINX_PARAMID_CLIP_CURRENT_PRIMARY_TC = 2044,
            LINX_PARAMID_CLIP_PENDING = 2045,
            LINX_PARAMID_CLIP_RECORDING = 2046,
            LINX_PARAMID_CLIP_AUDIO_MODE = 2047,
            LINX_PARAMID_CLIP_QUALITY = 2048,
            LINX_PARAMID_CLIP_COPYING = 2049,
            LINX_PARAMID_CLIP_CAMPREF = 2050,
            LINX_PARAMID_CLIP_INTRA_ARCHIVE = 2051,
            LINX_PARAMID_CLIP_AUX_ARCHIVE = 2052,
            LINX_PARAMID_CLIP_LOWRES_ARCHIVE = 2053,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONTYPE_AUX = 2054,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONTYPE_LOWRES = 2055,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONRATE_AUX = 2056,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONRATE_LOWRES = 2057,
            LINX_PARAMID_CLIP_TRAIN_STATUS = 2058,
            LINX_PARAMID_CLIP_3D_MODE = 2059,
            LINX_PARAMID_CLIP_DUAL_STREAM = 2060,
            LINX_PARAMID_CLIP_SOURCE_ENGINE = 2061,
            LINX_PARAMID_CLIP_ESSENCES = 2062,
            LINX_PARAMID_CLIP_GLB_RECORDINGSTATUS = 2063,
            LINX_PARAMID_CLIP_INTRA_RECORDINGSTATUS = 2064,
            LINX_PARAMID_CLIP_AUX_RECORDINGSTATUS = 2065,
            LINX_PARAMID_CLIP_LOWRES_RECORDINGSTATUS = 2066,
            LINX_PARAMID_CLIP_INTRA_METADATA = 2067,
            LINX_PARAMID_CLIP_AUX_METADATA = 2068,
            LINX_PARAMID_CLIP_LOWRES_METADATA = 2069,
            LINX_PARAMID_CLIP_AUDIOSIGNAL_TYPE = 2070,
            LINX_PARAMID_CLIP_ACTIVE_FORMAT_DESCRIPTION = 2071,
            LINX_PARAMID_CLIP_HORIZONTALRESOLUTION_INTRA = 2072,
            LINX_PARAMID_CLIP_HORIZONTALRESOLUTION_AUX = 2073,
            LINX_PARAMID_CLIP_HORIZONTALRESOLUTION_LOWRES = 2074,
            LINX_PARAMID_CLIP_VERTICALRESOLUTION_INTRA = 2075,
            LINX_PARAMID_CLIP_VERTICALRESOLUTION_AUX = 2076,
            LINX_PARAMID_CLIP_VERTICALRESOLUTION_LOWRES = 2077,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONINFO_INTRA = 2078,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONINFO_AUX = 2079,
            LINX_PARAMID_CLIP_VIDEOCOMPRESSIONINFO_LOWRES = 2080,
            LINX_PARAMID_CLIP_4K_TRANSPORT_MODE = 2081,
            LINX_PARAMID_CLIP_ALPHA_ARCHIVE_STATUS = 2082,
            LINX_PARAMID_CLIP_TWINREC_MODE = 2083,
            LINX_PARAMID_CLIP_LAST = 2083,
            LINX_PARAMID_PLAYLIST_HEADER_FIRST = 3000,
            LINX_PARAMID_PLAYLIST_HEADER_UNKNOWN = 0,
            LINX_PARAMID_PLAYLIST_HEADER_UMID = 3000,
            LINX_PARAMID_PLAYLIST_HEADER_VARID = 3001,
            LINX_PARAMID_PLAYLIST_HEADER_VARIDSIZE = 3002,
            LINX_PARAMID_PLAYLIST_HEADER_NAME = 3003,
            LINX_PARAMID_PLAYLIST_HEADER_NBELEM = 3004,
            LINX_PARAMID_PLAYLIST_HEADER_REGENMODE = 3005,
            LINX_PARAMID_PLAYLIST_HEADER_TCREGEN = 3006,
            LINX_PARAMID_PLAYLIST_HEADER_FLAG = 3007,
            LINX_PARAMID_PLAYLIST_HEADER_NUMBEROFTRACK = 3008,
            LINX_PARAMID_PLAYLIST_HEADER_UNICODEFLAG = 3009,
            LINX_PARAMID_PLAYLIST_HEADER_STATUS = 3010,
            LINX_PARAMID_PLAYLIST_HEADER_LSM = 3011,
            LINX_PARAMID_PLAYLIST_HEADER_TCIN = 3012,
            LINX_PARAMID_PLAYLIST_HEADER_CUTDURATION = 3013,
            LINX_PARAMID_PLAYLIST_HEADER_EFFECTDURATION = 3014,
            LINX_PARAMID_PLAYLIST_HEADER_AUXCLIPUMID = 3015,
            LINX_PARAMID_PLAYLIST_HEADER_ARCHIVESTATUS = 3016,
            LINX_PARAMID_PLAYLIST_HEADER_LAST = 3016,
            LINX_PARAMID_PLAYLIST_ELEM_FIRST = 4000,
            LINX_PARAMID_PLAYLIST_ELEM_UNKNOWN = 0,
            LINX_PARAMID_PLAYLIST_ELEM_CLIPID = 4000,
            LINX_PARAMID_PLAYLIST_ELEM_TCIN = 4001,
            LINX_PARAMID_PLAYLIST_ELEM_TCOUT = 4002,
            LINX_PARAMID_PLAYLIST_ELEM_SPEED = 4003,
            LINX_PARAMID_PLAYLIST_ELEM_VIDEOEFFECTTYPE = 4004,
            LINX_PARAMID_PLAYLIST_ELEM_AUDIOEFFECTTYPE = 4005,
            LINX_PARAMID_PLAYLIST_ELEM_VIDEOEFFECTDURATION = 4006,
            LINX_PARAMID_PLAYLIST_ELEM_STILLMODE = 4007,
            LINX_PARAMID_PLAYLIST_ELEM_INDEX = 4008,
            LINX_PARAMID_PLAYLIST_ELEM_POS = 4009,
            LINX_PARAMID_PLAYLIST_ELEM_NAME = 4010,
            LINX_PARAMID_PLAYLIST_ELEM_LSMCLIPID = 4011,
            LINX_PARAMID_PLAYLIST_ELEM_TAGCNT = 4012,
            LINX_PARAMID_PLAYLIST_ELEM_LOOPID = 4013,
            LINX_PARAMID_PLAYLIST_ELEM_LOOPCNT = 4014,
            LINX_PARAMID_PLAYLIST_ELEM_USER_CONTENT_KEY = 4015,
            LINX_PARAMID_PLAYLIST_ELEM_USER_CONTENT_DATA = 4016,
            LINX_PARAMID_PLAYLIST_ELEM_INTERNAL_NUMBER = 4017,
            LINX_PARAMID_PLAYLIST_ELEM_IN_BOUND_TYPE = 4018,
            LINX_PARAMID_PLAYLIST_ELEM_AUDIO_IN_BOUND = 4019,
            LINX_PARAMID_PLAYLIST_ELEM_VIDEO_IN_BOUND = 4020,
            LINX_PARAMID_PLAYLIST_ELEM_OUT_BOUND_TYPE = 4021,
            LINX_PARAMID_PLAYLIST_ELEM_AUDIO_OUT_BOUND = 4022,
            LINX_PARAMID_PLAYLIST_ELEM_VIDEO_OUT_BOUND = 4023,
            LINX_PARAMID_PLAYLIST_ELEM_AUDIOEFFECTDURATION = 4024,
            LINX_PARAMID_PLAYLIST_ELEM_STARTMODE = 4025,
            LINX_PARAMID_PLAYLIST_ELEM_STARTMODE_TC = 4026,
            LINX_PARAMID_PLAYLIST_ELEM_LAST = 4026,
            LINX_PARAMID_MACHINE_FIRST = 5000,
            LINX_PARAMID_MACHINE_UNKNOWN = 0,
            LINX_PARAMID_MACHINE_NAME = 5000,
            LINX_PARAMID_MACHINE_TYPE = 5001,
            LINX_PARAMID_MACHINE_SERIAL_NB = 5002,
            LINX_PARAMID_MACHINE_USER_NB = 5003,
            LINX_PARAMID_MACHINE_MTPC_IPADDRESS = 5004,
            LINX_PARAMID_MACHINE_GBE1_IPADDRESS = 5005,
            LINX_PARAMID_MACHINE_GBE2_IPADDRESS = 5006,
            LINX_PARAMID_MACHINE_FLAGS = 5007,
            LINX_PARAMID_MACHINE_LAST = 5007,
            LINX_PARAMID_TCTABLE_FIRST = 6000,
            LINX_PARAMID_TCTABLE_UNKNOWN = 0,
            LINX_PARAMID_TCTABLE_TCIN = 6000,
            LINX_PARAMID_TCTABLE_LENGTH = 6001,
            LINX_PARAMID_TCTABLE_FIELDIN = 6002,
            LINX_PARAMID_TCTABLE_RUNNING = 6003,
            LINX_PARAMID_TCTABLE_LAST = 6003,
            LINX_PARAMID_CUEPOINT_FIRST = 7000,
            LINX_PARAMID_CUEPOINT_UNKNOWN = 0,
            LINX_PARAMID_CUEPOINT_CLUSTER = 7000,
            LINX_PARAMID_CUEPOINT_FIELD = 7001,
            LINX_PARAMID_CUEPOINT_VIDEOSTANDARD = 7002,
            LINX_PARAMID_CUEPOINT_INDEX = 7003,
            LINX_PARAMID_CUEPOINT_PCX = 7004,
            LINX_PARAMID_CUEPOINT_CAMERA = 7005,
            LINX_PARAMID_CUEPOINT_SERVERID = 7006,
            LINX_PARAMID_CUEPOINT_ZOOM = 7007,
            LINX_PARAMID_CUEPOINT_CLIP_ISTRAIN = 7008,
            LINX_PARAMID_CUEPOINT_CLIP_UMID = 7009,
            LINX_PARAMID_CUEPOINT_CLIP_NUMLSM = 7010,
            LINX_PARAMID_CUEPOINT_CLIP_CAMERA = 7011,
            LINX_PARAMID_CUEPOINT_LAST = 7011,
            LINX_PARAMID_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_PARAMTABLEID : uint
        {
            LINX_PARAMTABLEID_SYSTEM = 0,
            LINX_PARAMTABLEID_DATABASE = 1,
            LINX_PARAMTABLEID_EVENT = 2,
            LINX_PARAMTABLEID_NOTIFY = 3,
            LINX_PARAMTABLEID_PLAYLIST_HEADER = 4,
            LINX_PARAMTABLEID_PLAYLIST_ELEM = 5,
            /// <summary>
            /// Values jump from 5 to 16; the numbers are part of the native contract.
            /// </summary>
            LINX_PARAMTABLEID_PLAYLIST_DATABASE = 16,
            LINX_PARAMTABLEID_PLAYLIST_DATABASE_ELEMENT = 17,
            LINX_PARAMTABLEID_PLAYLIST_HEADER_EVENT = 18,
            LINX_PARAMTABLEID_PLAYLIST_HEADER_NOTIFY = 19,
            LINX_PARAMTABLEID_PLAYLIST_ELEM_EVENT = 20,
            LINX_PARAMTABLEID_PLAYLIST_ELEM_NOTIFY = 21,
            LINX_PARAMTABLEID_MACHINE_DATABASE = 22,
            LINX_PARAMTABLEID_MACHINE_EVENT = 23,
            LINX_PARAMTABLEID_MACHINE_NOTIFY = 24,
            LINX_PARAMTABLEID_TCTABLE_DATABASE = 25,
            LINX_PARAMTABLEID_TCTABLE_NOTIFY = 26,
            LINX_PARAMTABLEID_CUEPOINT_DATABASE = 27,
            LINX_PARAMTABLEID_CUEPOINT_NOTIFY = 28,
            LINX_PARAMTABLEID_MAX = 29,
            LINX_PARAMTABLEID_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_PARAMTYPE : uint
        {
            LINX_PARAMTYPE_U32 = 0,
            LINX_PARAMTYPE_U64 = 1,
            LINX_PARAMTYPE_STRING = 2,
            LINX_PARAMTYPE_TIMECODE = 3,
            LINX_PARAMTYPE_CLIPID = 4,
            LINX_PARAMTYPE_IPADDRESS = 5,
            LINX_PARAMTYPE_MAX = 6,
            LINX_PARAMTYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_PHYSICAL_CHANNEL : uint
        {
            LINX_PHYSICAL_CHANNEL_CONTROL = 0,
            LINX_PHYSICAL_CHANNEL_DATABASE = 1,
            LINX_PHYSICAL_CHANNEL_MANAGEMENT = 2,
            LINX_PHYSICAL_CHANNEL_MAX = 3,
            LINX_PHYSICAL_CHANNEL_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_PLAYLISTELEMENTOP : uint
        {
            LINX_PLAYLISTELEMENTOP_NEW = 0,
            LINX_PLAYLISTELEMENTOP_GET = 1,
            LINX_PLAYLISTELEMENTOP_SET = 2,
            LINX_PLAYLISTELEMENTOP_REMOVE = 3,
            LINX_PLAYLISTELEMENTOP_CLEARALL = 4,
            LINX_PLAYLISTELEMENTOP_MASSREMOVE = 5,
            LINX_PLAYLISTELEMENTOP_MASSMOVE = 6,
            LINX_PLAYLISTELEMENTOP_CREATELOOP = 7,
            LINX_PLAYLISTELEMENTOP_MODIFYLOOP = 8,
            LINX_PLAYLISTELEMENTOP_DELETELOOP = 9,
            LINX_PLAYLISTELEMENTOP_SORT = 10,
            LINX_PLAYLISTELEMENTOP_MERGE = 11,
            LINX_PLAYLISTELEMENTOP_MAX = 12,
            LINX_PLAYLISTELEMENTOP_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_PLAYLIST_OPENMODE : uint
        {
            LINX_PLAYLIST_OPENMODE_CREATEALWAYS = 0,
            LINX_PLAYLIST_OPENMODE_OPENEXISTING = 1,
            LINX_PLAYLIST_OPENMODE_OPENIFEMPTY = 2,
            LINX_PLAYLIST_OPENMODE_MAX = 3,
            LINX_PLAYLIST_OPENMODE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_PUSHCLIP_STATUS : uint
        {
            LINX_PUSHCLIP_UNKNOWN = 0,
            LINX_PUSHCLIP_PENDING = 1,
            LINX_PUSHCLIP_RUNNING = 2,
        }

        public enum LINX_SERVER_TABLE : uint
        {
            LINX_SERVER_TABLE_TRAIN = 0,
            LINX_SERVER_TABLE_CLIP = 1,
            LINX_SERVER_TABLE_TIMECODE = 2,
            LINX_SERVER_TABLE_MAX = 3,
            LINX_SERVER_TABLE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_SPIPPORT : uint
        {
            LINX_SPIP_PORT_CTRL1 = 0,
            LINX_SPIP_PORT_CTRL2 = 1,
            LINX_SPIP_PORT_CTRL3 = 2,
            LINX_SPIP_PORT_CTRL4 = 3,
            LINX_SPIP_PORT_CTRL5 = 4,
            LINX_SPIP_PORT_CTRL6 = 5,
            LINX_SPIP_PORT_DB = 6,
            LINX_SPIP_PORT_MGT = 7,
            LINX_SPIP_PORT_MAX = 8,
            /// <summary>
            /// Ports from 256 upward are outside the fixed control/DB/management set.
            /// </summary>
            LINX_SPIP_PORT_FIRSTLINXFREE = 256,
            LINX_SPIP_PORT_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_SPIPPROTOCOL : uint
        {
            LINX_SPIP_PROTOCOL_NOTUSED = 0,
            LINX_SPIP_PROTOCOL_UNKNOWN = 1,
            LINX_SPIP_PROTOCOL_NOCONTROLLER = 2,
            LINX_SPIP_PROTOCOL_EVSREMOTE = 3,
            LINX_SPIP_PROTOCOL_AVSP = 4,
            LINX_SPIP_PROTOCOL_SONYBVW75 = 5,
            LINX_SPIP_PROTOCOL_DD35 = 6,
            LINX_SPIP_PROTOCOL_VDCP = 7,
            LINX_SPIP_PROTOCOL_ODETICS = 8,
            LINX_SPIP_PROTOCOL_IPDP = 9,
            LINX_SPIP_PROTOCOL_EDITREC = 10,
            LINX_SPIP_PROTOCOL_ODETICSFK = 11,
            LINX_SPIP_PROTOCOL_VDCPFK = 12,
            LINX_SPIP_PROTOCOL_TOUCHSCREEN = 13,
            LINX_SPIP_PROTOCOL_HYPERMOTION = 14,
            LINX_SPIP_PROTOCOL_VDCPMIX = 15,
            LINX_SPIP_PROTOCOL_EVERTZ = 16,
            LINX_SPIP_PROTOCOL_LINX = 17,
            LINX_SPIP_PROTOCOL_XTNANOREMOTE = 18,
            LINX_SPIP_PROTOCOL_XSENSEREMOTE = 19,
            LINX_SPIP_PROTOCOL_NEXT = 20,
            LINX_SPIP_PROTOCOL_MAX = 21,
            LINX_SPIP_PROTOCOL_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_STARTMODE : uint
        {
            LINX_STARTMODE_NONE = 0,
            LINX_STARTMODE_RESTART_ON_GPI = 1,
            LINX_STARTMODE_RESTART_MANUALLY = 2,
            LINX_STARTMODE_RESTART_ON_TIME = 3,
            LINX_STARTMODE_JUMP_ON_TIME = 4,
            LINX_STARTMODE_MAX = 5,
            LINX_STARTMODE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_STILLMODE : uint
        {
            LINX_STILLMODE_NONE = 0,
            LINX_STILLMODE_STOPONLASTFRAME = 1,
            LINX_STILLMODE_STOPONFIRSTFRAME = 2,
            LINX_STILLMODE_TRANSITION = 3,
            LINX_STILLMODE_PAUSEONLASTFRAME = 4,
            LINX_STILLMODE_MAX = 5,
            LINX_STILLMODE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_TAGARRAYOP : uint
        {
            LINX_TAGARRAYOP_ADD_REPLACE = 0,
            LINX_TAGARRAYOP_GET_CNT = 1,
            LINX_TAGARRAYOP_REMOVE = 2,
            LINX_TAGARRAYOP_GET = 3,
            LINX_TAGARRAYOP_SET = 4,
            LINX_TAGARRAYOP_MAX = 5,
            LINX_TAGARRAYOP_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_TAG_TYPE : uint
        {
            LINX_TAG_TYPE_UNDEFINED = 0,
            LINX_TAG_TYPE_GPI = 1,
            LINX_TAG_TYPE_AUDIOSWAP = 2,
            LINX_TAG_TYPE_HIDE = 3,
            LINX_TAG_TYPE_MUTE = 4,
            LINX_TAG_TYPE_AUDIOINPUTGAIN = 5,
            LINX_TAG_TYPE_TRIGGER = 6,
            LINX_TAG_TYPE_MAX = 7,
            LINX_TAG_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_TIMECODE_OPERATION : uint
        {
            /// <summary>
            /// The NODROP variants repeat field arithmetic without drop-frame adjustment.
            /// </summary>
            LINX_TIMECODE_OPERATION_ADDFIELD = 0,
            LINX_TIMECODE_OPERATION_SUBFIELD = 1,
            LINX_TIMECODE_OPERATION_SUB = 2,
            LINX_TIMECODE_OPERATION_LOWER = 3,
            LINX_TIMECODE_OPERATION_EQUAL = 4,
            LINX_TIMECODE_OPERATION_GREATER = 5,
            LINX_TIMECODE_OPERATION_LOWEROREQUAL = 6,
            LINX_TIMECODE_OPERATION_GREATEROREQUAL = 7,
            LINX_TIMECODE_OPERATION_ADDFIELDNODROP = 8,
            LINX_TIMECODE_OPERATION_SUBFIELDNODROP = 9,
            LINX_TIMECODE_OPERATION_SUBNODROP = 10,
            LINX_TIMECODE_OPERATION_MAX = 11,
            LINX_TIMECODE_OPERATION_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_TIMECODE_STANDARD : uint
        {
            LINX_TIMECODE_STANDARD_PAL = 0,
            LINX_TIMECODE_STANDARD_NTSC_NODROP = 1,
            LINX_TIMECODE_STANDARD_NTSC_DROP = 2,
            LINX_TIMECODE_STANDARD_MAX = 3,
            LINX_TIMECODE_STANDARD_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_TIMECODE_TYPE : uint
        {
            LINX_TIMECODE_TYPE_HANC_VITC = 0,
            LINX_TIMECODE_TYPE_HANC_LTC = 1,
            LINX_TIMECODE_TYPE_ANAL_LTC = 2,
            LINX_TIMECODE_TYPE_MAX = 3,
            LINX_TIMECODE_TYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        public enum LINX_VIDEOEFFECTTYPE : uint
        {
            LINX_VIDEOEFFECTTYPE_NONE = 0,
            LINX_VIDEOEFFECTTYPE_CUT = 1,
            LINX_VIDEOEFFECTTYPE_MIX = 2,
            LINX_VIDEOEFFECTTYPE_WIPE_CONFIG = 3,
            LINX_VIDEOEFFECTTYPE_FADETO_CONFIG = 4,
            LINX_VIDEOEFFECTTYPE_FADEFROM_CONFIG = 5,
            LINX_VIDEOEFFECTTYPE_FADETOFROM_CONFIG = 6,
            LINX_VIDEOEFFECTTYPE_WIPE_VL2R = 7,
            LINX_VIDEOEFFECTTYPE_WIPE_VR2L = 8,
            LINX_VIDEOEFFECTTYPE_MAX = 9,
            LINX_VIDEOEFFECTTYPE_ALIGNON32BITS = 0xFFFFFFFF,
        }

        #endregion Enumerations

    }

}
