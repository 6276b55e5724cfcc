/*
 * Declares the enums shared by the job notification code: notification kinds, job states, timecode
 * types, and the key names used to look up job, per-target and processor values. JobTargetInfo
 * passes EJobTargetKey members with a target index to the inherited GetValue, and it reads a
 * target's state as EState.
 */
using System;

using Advise.JobNotification;
using ProjectBase.Tools.Logging;
using torbetor.services.notification;

namespace Advise.JobNotification
{
	/// <summary>
	/// Three processor lifecycle kinds plus one per-job kind; values are implicit by position, so
	/// adding a member anywhere but the end renumbers the ones after it.
	/// </summary>
	public enum ENotificationType
	{
		StartJobProcessor,
		AliveJobProcessor,
		StopJobProcessor,
		JobNotification
		
	}
	
	/// <summary>
	/// Explicit values starting at 1000001, so reordering these members does not change their
	/// numbers, unlike the implicitly numbered enums around it.
	/// </summary>
	public enum EState
	{
		Scheduled = 1000001,
		Started = 1000002,
		Processing = 1000003,
		Finished = 1000004
	}
	
	
	/// <summary>
	/// Job-level lookup keys with implicit positional values. Where an [Obsolete] camel-case member
	/// sits beside a lowercase one, both spellings exist; JobTargetInfo shows the matching pattern
	/// for targets of reading the lowercase key first and falling back to the old one.
	/// </summary>
	public enum EJobKey
	{
		jobid_internal,
		jobid_fromxml,
		linkedjobid_internal,
		jobtype_internal,
		jobtype_original,
		xml_fullfilename,
		source_type,
		source_clipname,
		source_format,
		source_name,
		source_path,
		
		[Obsolete]
		status_percentCompleted,
		status_percentcompleted,
		
		status_currentstep,
		status_totalstep,
		status_start_datetime,
		status_end_datetime,
		status_meanframerate,
		status_instantframerate,
		status_meanbyterate,
		status_instantbyterate,
		
		[Obsolete]
		status_meanrate,
		
		[Obsolete]
		status_instantrate,
		
		initiator_name,
		initiator_xmlunitname,
		initiator_xmlunitpath,
		initiator_machinename,
		
		[Obsolete]
		initiator_username,
		
		initiator_type,
		
		state,
		
		[Obsolete]
		xstatus_statusCode,
		xstatus_statuscode,
		
		[Obsolete]
		xstatus_extraInfo,
		xstatus_extrainfo,
		
		targets_number,
		status_creation_datetime,
		jobid_advise,
		
		processor_serialnumber,
		
		source_codec,
		source_video_bitrate,
		source_current_tc,
		source_current_date,
		source_start_tc,
		source_start_date,
		source_stop_tc,
		source_stop_date,
		source_metadatas_umid,
		source_metadatas_varid,
		source_metadatas_numclip,
		source_metadatas_camera,
		source_metadatas_user_number,
		
		[Obsolete]
		source_metadatas_clipname,
		
		processor_uuid,
		source_tc_type,
		parent_jobid_advise,
		child_job_count,
		
		previous_state
		
	}
	
	/// <summary>
	/// JobTargetInfo reads every member of this enum, each together with the target index it was
	/// built for.
	/// </summary>
	public enum EJobTargetKey
	{
		targets_targetXNUM_format,
		targets_targetXNUM_destination,
		targets_targetXNUM_metadatas_fullfilename,
		targets_targetXNUM_transcoderprofile_resolutionmode,
		targets_targetXNUM_transcoderprofile_encoderdll,
		targets_targetXNUM_transcoderprofile_displaycodec,
		targets_targetXNUM_transcoderprofile_fullfilename,
		
		targets_targetXNUM_state,
		
		/// <summary>
		/// Old camel-case spelling, still read by JobTargetInfo when the lowercase statuscode key
		/// gives a null EntryValue.
		/// </summary>
		[Obsolete]
		targets_targetXNUM_xstatus_statusCode,
		
		targets_targetXNUM_xstatus_statuscode,
		
		[Obsolete]
		targets_targetXNUM_xstatus_extraInfo,
		targets_targetXNUM_xstatus_extrainfo,
		
		targets_targetXNUM_nles_avid_enable,
		targets_targetXNUM_nles_avid_checkin_host,
		targets_targetXNUM_nles_avid_checkin_uri,
	
		targets_targetXNUM_nles_apple_enable,
		
		targets_targetXNUM_nles_cleanedit_enable,
		targets_targetXNUM_nles_cleanedit_dsn,
		
		targets_targetXNUM_nles_torbetor_enable,
		targets_targetXNUM_nles_torbetor_fullfilename,
	
		targets_targetXNUM_transcoderprofile_xml,
		
		
		targets_targetXNUM_tc_system,
		targets_targetXNUM_current_tc,
		targets_targetXNUM_current_tc_str,
		targets_targetXNUM_current_date,
		targets_targetXNUM_start_tc,
		targets_targetXNUM_start_tc_str,
		targets_targetXNUM_start_date,
		targets_targetXNUM_stop_tc,
		targets_targetXNUM_stop_tc_str,
		targets_targetXNUM_stop_date,
		targets_targetXNUM_metadatas_umid,
		targets_targetXNUM_metadatas_varid,
		targets_targetXNUM_metadatas_numclip,
		targets_targetXNUM_metadatas_camera,
		targets_targetXNUM_metadatas_clipname,
		targets_targetXNUM_metadatas_user_number,
		targets_targetXNUM_transcoded,
		targets_targetXNUM_status_percentcompleted,
		targets_targetXNUM_video_bitrate,
		
		targets_targetXNUM_nles_referencing,
		
		targets_targetXNUM_gop_start_tc_str,
		targets_targetXNUM_gop_start_date,
		
		targets_targetXNUM_metadatas_materialid,
		targets_targetXNUM_metadatas_assetguid

		
	}
	
	/// <summary>
	/// Processor-level keys; some names repeat EJobKey members, but as a separate enum type a
	/// member of one cannot be passed where the other is expected.
	/// </summary>
	public enum EJobProcessorKey
	{
		status_start_datetime,
		status_end_datetime,
		processor_serialnumber,
		processor_name,
		processor_hostname,
		processor_nickname,
		processor_group,
		max_nb_jobs,
		config_soap_endpoint,
		jobs_soap_endpoint,
		xsecure_license_validity,
		processor_version,
		processor_uuid,
		processor_session_uuid
	}
	
	
	public enum EJobNotification
	{
		Job
	}
	
	/// <summary>
	/// Start/Stop/Alive here versus Start/Alive/Stop in ENotificationType, so Alive is 2 here but 1
	/// there, and Stop is 1 here but 2 there.
	/// </summary>
	public enum EProcessorNotification
	{
		Start,
		Stop,
		Alive
	}
	
	/// <summary>
	/// Unknown is first, so it is the value 0 that an unassigned ETCType field holds.
	/// </summary>
	public enum ETCType
	{
		Unknown,
		User,
		TOD
	}
}
