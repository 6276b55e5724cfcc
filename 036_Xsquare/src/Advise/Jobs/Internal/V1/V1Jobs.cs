using System;
using System.Xml.Serialization;

namespace Advise.Jobs.Internal.V1
{
    /// <summary>
    /// A job of the old (V1) job XML, root element "TORBETOR_XFile_Job". The destination kind
    /// follows the destination fields the job gives.
    /// </summary>
    [Serializable]
    [XmlRoot("TORBETOR_XFile_Job")]
    public class TORBETOR_XFile_JobType
    {
        public string Job_Id;

        public JobType Job_Type;

        public string Job_Id_To_Cancel;

        public string Job_Id_To_Update;

        public string Job_Dest_File;

        public string Job_AvidTM_HostName;

        public string Job_Dest_XT_IP_Address1;

        public string Job_Dest_XT_IP_Address2;

        public string Job_Dest_XT_FTP_Login;

        public string Job_Dest_XT_FTP_Password;

        public string Job_Dest_Page;

        public string Job_Dest_Cam;

        public int Job_Dest_Clip_Nb;

        [XmlIgnore]
        public bool Job_Dest_Clip_NbSpecified;

        public string Job_Train_Out_TC;

        private DTC trainOutDtc;

        /// <summary>
        /// Written only once set (or read from the XML).
        /// </summary>
        public DTC Job_Train_Out_DTC
        {
            get { return trainOutDtc; }
            set { trainOutDtc = value; Job_Train_Out_DTCSpecified = true; }
        }

        [XmlIgnore]
        public bool Job_Train_Out_DTCSpecified;

        [XmlIgnore]
        public bool? IsGraphicalSequenceIsToFile;

        public bool IsJobToAvid()
        {
            return Job_AvidTM_HostName != null;
        }

        public bool IsJobToFile()
        {
            return Job_Dest_File != null;
        }

        public bool IsJobToXT()
        {
            return Job_Dest_XT_IP_Address1 != null;
        }
    }

    /// <summary>
    /// A list of old-format jobs, root element "TORBETOR_XFile_Job_List".
    /// </summary>
    [Serializable]
    [XmlRoot("TORBETOR_XFile_Job_List")]
    public class TORBETOR_XFile_Job_List
    {
        [XmlElement("TORBETOR_XFile_Job")]
        public TORBETOR_XFile_JobType[] TORBETOR_XFile_Job;
    }
}
