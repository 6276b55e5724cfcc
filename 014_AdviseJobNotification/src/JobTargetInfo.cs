/*
 * Builds a typed view of one output target from a flat array of notification entries. The
 * constructor hands the entries and logger to the Info base, then fills every property by calling
 * the inherited GetValue<T> with an EJobTargetKey and the target index, so each property wraps a
 * lookup result rather than a raw value. For the status code and extra info it tries the lowercase
 * key first and falls back to the obsolete camel-case key. Any exception while filling is logged
 * and rethrown, so a caller never receives a partly built object.
 */
using System;

using ProjectBase.Tools.Logging;

using torbetor.services.notification;

namespace Advise.JobNotification
{
	public class JobTargetInfo : Info
	{
		/// <summary>
		/// Target index this object was built for, copied from the constructor's iter argument and
		/// passed to every GetValue call.
		/// </summary>
		public int   ID { get; private set; }
		
		/// <summary>
		/// Holds the lowercase statuscode lookup, or the obsolete statusCode lookup when the first
		/// one's EntryValue is null.
		/// </summary>
		public NotificationValue<int?>  StatusCode { get; private set;}
		public NotificationValue<string> Format { get; private set; }
		public NotificationValue<string> Destination { get; private set; }
		public NotificationValue<string> ResolutionMode { get; private set; }
		public NotificationValue<string> EncoderDll { get; private set; }
		public NotificationValue<string> DisplayCodec { get; private set; }
		public NotificationValue<string> FullFilename { get; private set; }
		public NotificationValue<string> StatusExtraInfo { get; private set;}
		public NotificationValue<string> Referencings { get; private set; }

		/// <summary>
		/// The NLE enable flags are bool?, which allows null as well as true and false; Transcoded
		/// below is the only plain bool.
		/// </summary>
		public NotificationValue<bool?> AvidEnable { get; private set; }
		public NotificationValue<string> AvidCheckinHost { get; private set; }
		public NotificationValue<string> AvidCheckinUri { get; private set; }
		
		public NotificationValue<bool?> AppleEnable { get; private set; }
		
		public NotificationValue<bool?> CleanEditEnable { get; private set; }
		public NotificationValue<string> CleanEditDsn {get; private set;}
		
		public NotificationValue<bool?> TorbetorEnable { get; private set; }
		public NotificationValue<string> TorbetorFullFilename { get; private set; }
		
		public NotificationValue<string> MetadatasFullFilename { get; private set; }
		
		/// <summary>
		/// Requested as the non-nullable EState, whose members carry explicit values starting at
		/// 1000001.
		/// </summary>
		public NotificationValue<EState> State { get; private set; }
		public NotificationValue<string> TranscoderProfileXML { get; private set; }
		/// <summary>
		/// Timecode data comes in sets for current, start, GOP start and stop: a raw string, a
		/// string form and a DateTime?, each read from its own key.
		/// </summary>
		public NotificationValue<int?> TcSystem { get; private set; }
		public NotificationValue<string> CurrentTc { get; private set; }
		public NotificationValue<string> CurrentTcStr { get; private set; }
		public NotificationValue<DateTime?> CurrentTcDate { get; private set; }
		public NotificationValue<string> StartTc { get; private set; }
		public NotificationValue<string> StartTcStr { get; private set; }
		public NotificationValue<DateTime?> StartTcDate { get; private set; }
		
		public NotificationValue<string> GopStartTcStr { get; private set; }
		public NotificationValue<DateTime?> GopStartTcDate { get; private set; }
		
		public NotificationValue<string> StopTc { get; private set; }
		public NotificationValue<string> StopTcStr { get; private set; }
		public NotificationValue<DateTime?> StopTcDate { get; private set; }
		
		public NotificationValue<string> MetadatasUmid { get; private set; }
		public NotificationValue<string> MetadatasVarid { get; private set; }
		public NotificationValue<string> MetadatasNumClip { get; private set; }
		public NotificationValue<string> MetadatasCamera { get; private set; }
		public NotificationValue<string> MetadatasUserNumber { get; private set; }
		public NotificationValue<string> MetadatasClipName { get; private set; }
		
		/// <summary>
		/// Transcoded is the only flag declared as plain bool, so its wrapped type has no null
		/// state of its own.
		/// </summary>
		public NotificationValue<bool> Transcoded { get; private set; }
		public NotificationValue<double?> PercentCompleted { get; private set; }
		public NotificationValue<long?> VideoBitrate { get; private set; }
		
		public NotificationValue<string> MetadataMaterialId { get; private set; }
		public NotificationValue<string> MetadataAssetGuid { get; private set; }
		
		
		/// <summary>
		/// info is the whole entry array given to the base class along with logger; iter selects
		/// which target's keys are read.
		/// </summary>
		public JobTargetInfo(Entry[] info, int iter, Logger logger)
			: base(info, logger)
		{
			try
			{
                this.ID = iter;
				
			    // Lowercase key first; when its EntryValue is null the property is replaced by the
			    // lookup on the obsolete camel-case key. Example: if only the statusCode entry
			    // exists for this target, the first call yields null and the second supplies the
			    // value; if neither exists, the property keeps the second lookup's result.
			    this.StatusCode           =  this.GetValue<int?   >(EJobTargetKey.targets_targetXNUM_xstatus_statuscode, iter);
			        if (this.StatusCode.EntryValue == null) {
			        this.StatusCode        =  this.GetValue<int?   >(EJobTargetKey.targets_targetXNUM_xstatus_statusCode, iter);    
			    }
			    // Same two-key fallback as the status code, for the extra info string.
			    this.StatusExtraInfo           =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_xstatus_extrainfo, iter);
			    if (this.StatusExtraInfo.EntryValue == null) {
			        this.StatusExtraInfo       =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_xstatus_extraInfo, iter);
			    }
			    // From here on each field uses a single key, and each assignment depends only on
			    // its key and iter, not on the fields set before it.
			    this.Format               =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_format, iter);
				this.Destination          =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_destination, iter);
				this.ResolutionMode       =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_transcoderprofile_resolutionmode, iter);
				this.EncoderDll           =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_transcoderprofile_encoderdll, iter);
				this.DisplayCodec         =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_transcoderprofile_displaycodec, iter);
				this.FullFilename         =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_transcoderprofile_fullfilename, iter);
				
				// Avid, CleanEdit, Apple and Torbetor settings; reading CleanEditDsn before its
				// enable flag has no effect, since each lookup stands alone.
				this.AvidEnable           =  this.GetValue<bool?  >(EJobTargetKey.targets_targetXNUM_nles_avid_enable, iter);
				this.AvidCheckinHost      =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_nles_avid_checkin_host, iter);
				this.AvidCheckinUri       =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_nles_avid_checkin_uri, iter);
				
				this.CleanEditDsn         =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_nles_cleanedit_dsn, iter);
				this.AppleEnable          =  this.GetValue<bool?  >(EJobTargetKey.targets_targetXNUM_nles_apple_enable, iter);
				this.CleanEditEnable      =  this.GetValue<bool?  >(EJobTargetKey.targets_targetXNUM_nles_cleanedit_enable, iter);
				
				this.TorbetorEnable            =  this.GetValue<bool?  >(EJobTargetKey.targets_targetXNUM_nles_torbetor_enable, iter);
				this.TorbetorFullFilename      =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_nles_torbetor_fullfilename, iter);
				
				this.MetadatasFullFilename=  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_fullfilename, iter);
				
				this.State                =  this.GetValue<EState >(EJobTargetKey.targets_targetXNUM_state, iter);
				this.TranscoderProfileXML =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_transcoderprofile_xml, iter);
				// The timecode system is requested as int?, while the timecode values themselves
				// stay strings beside their _str and date keys.
				this.TcSystem             =  this.GetValue<int?   >(EJobTargetKey.targets_targetXNUM_tc_system, iter);
				this.CurrentTc            =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_current_tc, iter);
				this.CurrentTcStr         =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_current_tc_str, iter);
				this.CurrentTcDate        =  this.GetValue<DateTime?>(EJobTargetKey.targets_targetXNUM_current_date, iter);
				this.StartTc              =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_start_tc, iter);
				this.StartTcStr           =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_start_tc_str, iter);
				this.StartTcDate          =  this.GetValue<DateTime?>(EJobTargetKey.targets_targetXNUM_start_date, iter);
				
				// GOP start has only a string key and a date key, with no raw timecode key.
				this.GopStartTcStr        =  this.GetValue<string>(EJobTargetKey.targets_targetXNUM_gop_start_tc_str, iter);
				this.GopStartTcDate       =  this.GetValue<DateTime?>(EJobTargetKey.targets_targetXNUM_gop_start_date, iter);
				
				this.StopTc               =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_stop_tc, iter);
				this.StopTcStr            =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_stop_tc_str, iter);
				this.StopTcDate           =  this.GetValue<DateTime?>(EJobTargetKey.targets_targetXNUM_stop_date, iter);
				
				// Metadata strings; the material id and asset guid use the last two keys of
				// EJobTargetKey.
				this.MetadatasUmid        =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_umid, iter);
				this.MetadatasVarid       =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_varid, iter);
				this.MetadatasNumClip     =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_numclip, iter);
				this.MetadatasCamera      =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_camera, iter);
				this.MetadatasUserNumber  =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_user_number, iter);
				this.MetadatasClipName    =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_clipname, iter);
				this.MetadataMaterialId   =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_materialid, iter);
				this.MetadataAssetGuid    =  this.GetValue<string >(EJobTargetKey.targets_targetXNUM_metadatas_assetguid, iter);
				
				// Requested as plain bool, unlike the nullable enable flags above.
				this.Transcoded           =  this.GetValue<bool   >(EJobTargetKey.targets_targetXNUM_transcoded, iter);
				this.PercentCompleted     =  this.GetValue<double?>(EJobTargetKey.targets_targetXNUM_status_percentcompleted, iter);
				if(PercentCompleted.EntryValue == null)
				{
					PercentCompleted      =  this.GetValue<double?>(EJobTargetKey.targets_targetXNUM_status_percentcompleted, iter);
				}
				
				// Bitrate is requested as long?, a wider type than the int? used for the status
				// code and timecode system.
				this.VideoBitrate         =  this.GetValue<long?>(EJobTargetKey.targets_targetXNUM_video_bitrate, iter);
				
				this.Referencings         =  this.GetValue<string>(EJobTargetKey.targets_targetXNUM_nles_referencing, iter);
			}
			catch (Exception e)
			{
				// Logs through the logger argument, the same one given to the base, then rethrows
				// with a bare throw, which keeps the original stack trace so the caller sees the
				// exception from the failing lookup.
				logger.LogError(e);
				throw;
			}
		}
		
	}
}
