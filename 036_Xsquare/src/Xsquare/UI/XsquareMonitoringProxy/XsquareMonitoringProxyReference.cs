using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;

namespace Xsquare.UI.XsquareMonitoringProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public class XFile_File_InfosType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string xT_Device_SrcField;
        
        private string xT_Processing_DeviceField;
        
        private string xT_Material_IDField;
        
        private string xT_Offset_TCField;
        
        private string xT_INField;
        
        private string xT_IN_TC_strField;
        
        private string xT_OUTField;
        
        private string xT_OUT_TC_strField;
        
        private string xT_DurationField;
        
        private string xT_Duration_strField;
        
        private TC_System xT_TC_SystemField;
        
        private bool xT_TC_SystemFieldSpecified;
        
        private string xT_TC_System_strField;
        
        private VideoCodec xT_Video_CodecField;
        
        private bool xT_Video_CodecFieldSpecified;
        
        private string xT_Video_Codec_strField;
        
        private VideoStd xT_Video_StdField;
        
        private bool xT_Video_StdFieldSpecified;
        
        private string xT_Video_Std_strField;
        
        private VideoSystem xT_Video_SystemField;
        
        private bool xT_Video_SystemFieldSpecified;
        
        private string xT_Video_System_strField;
        
        private LegacyBoolean xT_Video_InterlacedField;
        
        private bool xT_Video_InterlacedFieldSpecified;
        
        private XFile_File_InfosTypeXT_Video_Aspect_Ratio xT_Video_Aspect_RatioField;
        
        private bool xT_Video_Aspect_RatioFieldSpecified;
        
        private string xT_Video_Aspect_Ratio_strField;
        
        private string xT_AFDField;
        
        private string xT_Video_BitrateField;
        
        private EncodingDepth xT_Video_Encoding_DepthField;
        
        private bool xT_Video_Encoding_DepthFieldSpecified;
        
        private AudioCodec xT_Audio_CodecField;
        
        private bool xT_Audio_CodecFieldSpecified;
        
        private string xT_Audio_Codec_strField;
        
        private string xT_Nb_Audio_MonosField;
        
        private AudioCodec[] xT_Audio_ChannelsField;
        
        private int xT_Nb_VideosField;
        
        private bool xT_Nb_VideosFieldSpecified;
        
        private VideoType xT_Video_TypeField;
        
        private bool xT_Video_TypeFieldSpecified;
        
        private string xT_Creation_TimeField;
        
        private string xT_Creation_Time_strField;
        
        private string xT_Creation_Time_str_TORBETORField;
        
        private string xT_Creation_Time_GMTField;
        
        private string xT_Creation_Time_GMT_strField;
        
        private string xT_Creation_Time_GMT_str_TORBETORField;
        
        private string xT_Creation_TimeZoneField;
        
        private string xFile_Backup_TimeField;
        
        private string xFile_Backup_Time_strField;
        
        private string xFile_Backup_Time_str_TORBETORField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string XT_Device_Src {
            get {
                return this.xT_Device_SrcField;
            }
            set {
                this.xT_Device_SrcField = value;
                this.RaisePropertyChanged("XT_Device_Src");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string XT_Processing_Device {
            get {
                return this.xT_Processing_DeviceField;
            }
            set {
                this.xT_Processing_DeviceField = value;
                this.RaisePropertyChanged("XT_Processing_Device");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string XT_Material_ID {
            get {
                return this.xT_Material_IDField;
            }
            set {
                this.xT_Material_IDField = value;
                this.RaisePropertyChanged("XT_Material_ID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string XT_Offset_TC {
            get {
                return this.xT_Offset_TCField;
            }
            set {
                this.xT_Offset_TCField = value;
                this.RaisePropertyChanged("XT_Offset_TC");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=4)]
        public string XT_IN {
            get {
                return this.xT_INField;
            }
            set {
                this.xT_INField = value;
                this.RaisePropertyChanged("XT_IN");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string XT_IN_TC_str {
            get {
                return this.xT_IN_TC_strField;
            }
            set {
                this.xT_IN_TC_strField = value;
                this.RaisePropertyChanged("XT_IN_TC_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=6)]
        public string XT_OUT {
            get {
                return this.xT_OUTField;
            }
            set {
                this.xT_OUTField = value;
                this.RaisePropertyChanged("XT_OUT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string XT_OUT_TC_str {
            get {
                return this.xT_OUT_TC_strField;
            }
            set {
                this.xT_OUT_TC_strField = value;
                this.RaisePropertyChanged("XT_OUT_TC_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=8)]
        public string XT_Duration {
            get {
                return this.xT_DurationField;
            }
            set {
                this.xT_DurationField = value;
                this.RaisePropertyChanged("XT_Duration");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string XT_Duration_str {
            get {
                return this.xT_Duration_strField;
            }
            set {
                this.xT_Duration_strField = value;
                this.RaisePropertyChanged("XT_Duration_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public TC_System XT_TC_System {
            get {
                return this.xT_TC_SystemField;
            }
            set {
                this.xT_TC_SystemField = value;
                this.RaisePropertyChanged("XT_TC_System");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_TC_SystemSpecified {
            get {
                return this.xT_TC_SystemFieldSpecified;
            }
            set {
                this.xT_TC_SystemFieldSpecified = value;
                this.RaisePropertyChanged("XT_TC_SystemSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string XT_TC_System_str {
            get {
                return this.xT_TC_System_strField;
            }
            set {
                this.xT_TC_System_strField = value;
                this.RaisePropertyChanged("XT_TC_System_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public VideoCodec XT_Video_Codec {
            get {
                return this.xT_Video_CodecField;
            }
            set {
                this.xT_Video_CodecField = value;
                this.RaisePropertyChanged("XT_Video_Codec");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Video_CodecSpecified {
            get {
                return this.xT_Video_CodecFieldSpecified;
            }
            set {
                this.xT_Video_CodecFieldSpecified = value;
                this.RaisePropertyChanged("XT_Video_CodecSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string XT_Video_Codec_str {
            get {
                return this.xT_Video_Codec_strField;
            }
            set {
                this.xT_Video_Codec_strField = value;
                this.RaisePropertyChanged("XT_Video_Codec_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public VideoStd XT_Video_Std {
            get {
                return this.xT_Video_StdField;
            }
            set {
                this.xT_Video_StdField = value;
                this.RaisePropertyChanged("XT_Video_Std");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Video_StdSpecified {
            get {
                return this.xT_Video_StdFieldSpecified;
            }
            set {
                this.xT_Video_StdFieldSpecified = value;
                this.RaisePropertyChanged("XT_Video_StdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string XT_Video_Std_str {
            get {
                return this.xT_Video_Std_strField;
            }
            set {
                this.xT_Video_Std_strField = value;
                this.RaisePropertyChanged("XT_Video_Std_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public VideoSystem XT_Video_System {
            get {
                return this.xT_Video_SystemField;
            }
            set {
                this.xT_Video_SystemField = value;
                this.RaisePropertyChanged("XT_Video_System");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Video_SystemSpecified {
            get {
                return this.xT_Video_SystemFieldSpecified;
            }
            set {
                this.xT_Video_SystemFieldSpecified = value;
                this.RaisePropertyChanged("XT_Video_SystemSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string XT_Video_System_str {
            get {
                return this.xT_Video_System_strField;
            }
            set {
                this.xT_Video_System_strField = value;
                this.RaisePropertyChanged("XT_Video_System_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public LegacyBoolean XT_Video_Interlaced {
            get {
                return this.xT_Video_InterlacedField;
            }
            set {
                this.xT_Video_InterlacedField = value;
                this.RaisePropertyChanged("XT_Video_Interlaced");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Video_InterlacedSpecified {
            get {
                return this.xT_Video_InterlacedFieldSpecified;
            }
            set {
                this.xT_Video_InterlacedFieldSpecified = value;
                this.RaisePropertyChanged("XT_Video_InterlacedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public XFile_File_InfosTypeXT_Video_Aspect_Ratio XT_Video_Aspect_Ratio {
            get {
                return this.xT_Video_Aspect_RatioField;
            }
            set {
                this.xT_Video_Aspect_RatioField = value;
                this.RaisePropertyChanged("XT_Video_Aspect_Ratio");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Video_Aspect_RatioSpecified {
            get {
                return this.xT_Video_Aspect_RatioFieldSpecified;
            }
            set {
                this.xT_Video_Aspect_RatioFieldSpecified = value;
                this.RaisePropertyChanged("XT_Video_Aspect_RatioSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string XT_Video_Aspect_Ratio_str {
            get {
                return this.xT_Video_Aspect_Ratio_strField;
            }
            set {
                this.xT_Video_Aspect_Ratio_strField = value;
                this.RaisePropertyChanged("XT_Video_Aspect_Ratio_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=21)]
        public string XT_AFD {
            get {
                return this.xT_AFDField;
            }
            set {
                this.xT_AFDField = value;
                this.RaisePropertyChanged("XT_AFD");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=22)]
        public string XT_Video_Bitrate {
            get {
                return this.xT_Video_BitrateField;
            }
            set {
                this.xT_Video_BitrateField = value;
                this.RaisePropertyChanged("XT_Video_Bitrate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public EncodingDepth XT_Video_Encoding_Depth {
            get {
                return this.xT_Video_Encoding_DepthField;
            }
            set {
                this.xT_Video_Encoding_DepthField = value;
                this.RaisePropertyChanged("XT_Video_Encoding_Depth");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Video_Encoding_DepthSpecified {
            get {
                return this.xT_Video_Encoding_DepthFieldSpecified;
            }
            set {
                this.xT_Video_Encoding_DepthFieldSpecified = value;
                this.RaisePropertyChanged("XT_Video_Encoding_DepthSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public AudioCodec XT_Audio_Codec {
            get {
                return this.xT_Audio_CodecField;
            }
            set {
                this.xT_Audio_CodecField = value;
                this.RaisePropertyChanged("XT_Audio_Codec");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Audio_CodecSpecified {
            get {
                return this.xT_Audio_CodecFieldSpecified;
            }
            set {
                this.xT_Audio_CodecFieldSpecified = value;
                this.RaisePropertyChanged("XT_Audio_CodecSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string XT_Audio_Codec_str {
            get {
                return this.xT_Audio_Codec_strField;
            }
            set {
                this.xT_Audio_Codec_strField = value;
                this.RaisePropertyChanged("XT_Audio_Codec_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=26)]
        public string XT_Nb_Audio_Monos {
            get {
                return this.xT_Nb_Audio_MonosField;
            }
            set {
                this.xT_Nb_Audio_MonosField = value;
                this.RaisePropertyChanged("XT_Nb_Audio_Monos");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=27)]
        [System.Xml.Serialization.XmlArrayItemAttribute("XT_Audio_Channel", IsNullable=false)]
        public AudioCodec[] XT_Audio_Channels {
            get {
                return this.xT_Audio_ChannelsField;
            }
            set {
                this.xT_Audio_ChannelsField = value;
                this.RaisePropertyChanged("XT_Audio_Channels");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public int XT_Nb_Videos {
            get {
                return this.xT_Nb_VideosField;
            }
            set {
                this.xT_Nb_VideosField = value;
                this.RaisePropertyChanged("XT_Nb_Videos");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Nb_VideosSpecified {
            get {
                return this.xT_Nb_VideosFieldSpecified;
            }
            set {
                this.xT_Nb_VideosFieldSpecified = value;
                this.RaisePropertyChanged("XT_Nb_VideosSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public VideoType XT_Video_Type {
            get {
                return this.xT_Video_TypeField;
            }
            set {
                this.xT_Video_TypeField = value;
                this.RaisePropertyChanged("XT_Video_Type");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XT_Video_TypeSpecified {
            get {
                return this.xT_Video_TypeFieldSpecified;
            }
            set {
                this.xT_Video_TypeFieldSpecified = value;
                this.RaisePropertyChanged("XT_Video_TypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=30)]
        public string XT_Creation_Time {
            get {
                return this.xT_Creation_TimeField;
            }
            set {
                this.xT_Creation_TimeField = value;
                this.RaisePropertyChanged("XT_Creation_Time");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string XT_Creation_Time_str {
            get {
                return this.xT_Creation_Time_strField;
            }
            set {
                this.xT_Creation_Time_strField = value;
                this.RaisePropertyChanged("XT_Creation_Time_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string XT_Creation_Time_str_TORBETOR {
            get {
                return this.xT_Creation_Time_str_TORBETORField;
            }
            set {
                this.xT_Creation_Time_str_TORBETORField = value;
                this.RaisePropertyChanged("XT_Creation_Time_str_TORBETOR");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=33)]
        public string XT_Creation_Time_GMT {
            get {
                return this.xT_Creation_Time_GMTField;
            }
            set {
                this.xT_Creation_Time_GMTField = value;
                this.RaisePropertyChanged("XT_Creation_Time_GMT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string XT_Creation_Time_GMT_str {
            get {
                return this.xT_Creation_Time_GMT_strField;
            }
            set {
                this.xT_Creation_Time_GMT_strField = value;
                this.RaisePropertyChanged("XT_Creation_Time_GMT_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string XT_Creation_Time_GMT_str_TORBETOR {
            get {
                return this.xT_Creation_Time_GMT_str_TORBETORField;
            }
            set {
                this.xT_Creation_Time_GMT_str_TORBETORField = value;
                this.RaisePropertyChanged("XT_Creation_Time_GMT_str_TORBETOR");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=36)]
        public string XT_Creation_TimeZone {
            get {
                return this.xT_Creation_TimeZoneField;
            }
            set {
                this.xT_Creation_TimeZoneField = value;
                this.RaisePropertyChanged("XT_Creation_TimeZone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=37)]
        public string XFile_Backup_Time {
            get {
                return this.xFile_Backup_TimeField;
            }
            set {
                this.xFile_Backup_TimeField = value;
                this.RaisePropertyChanged("XFile_Backup_Time");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string XFile_Backup_Time_str {
            get {
                return this.xFile_Backup_Time_strField;
            }
            set {
                this.xFile_Backup_Time_strField = value;
                this.RaisePropertyChanged("XFile_Backup_Time_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string XFile_Backup_Time_str_TORBETOR {
            get {
                return this.xFile_Backup_Time_str_TORBETORField;
            }
            set {
                this.xFile_Backup_Time_str_TORBETORField = value;
                this.RaisePropertyChanged("XFile_Backup_Time_str_TORBETOR");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public class XFile_Session_InfosType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string session_TimeField;
        
        private string session_Time_strField;
        
        private string session_Time_str_TORBETORField;
        
        private string session_DateField;
        
        private string session_NameField;
        
        private string session_SportField;
        
        private string session_CompetitionField;
        
        private string session_Competition_LevelField;
        
        private string session_LocationField;
        
        private string session_Team_AField;
        
        private string session_Team_BField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string Session_Time {
            get {
                return this.session_TimeField;
            }
            set {
                this.session_TimeField = value;
                this.RaisePropertyChanged("Session_Time");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Session_Time_str {
            get {
                return this.session_Time_strField;
            }
            set {
                this.session_Time_strField = value;
                this.RaisePropertyChanged("Session_Time_str");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Session_Time_str_TORBETOR {
            get {
                return this.session_Time_str_TORBETORField;
            }
            set {
                this.session_Time_str_TORBETORField = value;
                this.RaisePropertyChanged("Session_Time_str_TORBETOR");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Session_Date {
            get {
                return this.session_DateField;
            }
            set {
                this.session_DateField = value;
                this.RaisePropertyChanged("Session_Date");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Session_Name {
            get {
                return this.session_NameField;
            }
            set {
                this.session_NameField = value;
                this.RaisePropertyChanged("Session_Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Session_Sport {
            get {
                return this.session_SportField;
            }
            set {
                this.session_SportField = value;
                this.RaisePropertyChanged("Session_Sport");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Session_Competition {
            get {
                return this.session_CompetitionField;
            }
            set {
                this.session_CompetitionField = value;
                this.RaisePropertyChanged("Session_Competition");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Session_Competition_Level {
            get {
                return this.session_Competition_LevelField;
            }
            set {
                this.session_Competition_LevelField = value;
                this.RaisePropertyChanged("Session_Competition_Level");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Session_Location {
            get {
                return this.session_LocationField;
            }
            set {
                this.session_LocationField = value;
                this.RaisePropertyChanged("Session_Location");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Session_Team_A {
            get {
                return this.session_Team_AField;
            }
            set {
                this.session_Team_AField = value;
                this.RaisePropertyChanged("Session_Team_A");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Session_Team_B {
            get {
                return this.session_Team_BField;
            }
            set {
                this.session_Team_BField = value;
                this.RaisePropertyChanged("Session_Team_B");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public class ClipType : object, System.ComponentModel.INotifyPropertyChanged {

        private XFile_Clip_InfosType xFile_Clip_InfosField;

        private Other_Clip_InfosType other_Clip_InfosField;

        private string umIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public XFile_Clip_InfosType XFile_Clip_Infos {
            get {
                return this.xFile_Clip_InfosField;
            }
            set {
                this.xFile_Clip_InfosField = value;
                this.RaisePropertyChanged("XFile_Clip_Infos");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Other_Clip_InfosType Other_Clip_Infos {
            get {
                return this.other_Clip_InfosField;
            }
            set {
                this.other_Clip_InfosField = value;
                this.RaisePropertyChanged("Other_Clip_Infos");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute]
        public string UmID {
            get {
                return this.umIDField;
            }
            set {
                this.umIDField = value;
                this.RaisePropertyChanged("UmID");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
