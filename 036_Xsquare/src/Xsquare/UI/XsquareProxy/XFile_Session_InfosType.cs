namespace Xsquare.UI.XsquareProxy {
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
}
