namespace Fta.Services.Interfaces
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConfigureRequest {
        
        private string adviseHostNameField;
        
        private string schemaVersionField;
        
        private int reportingFrequencyField;
        
        private bool reportingFrequencyFieldSpecified;
        
        private string reportingGroupField;
        
        private string reportingNicknameField;
        
        private string reportingSoapUriField;
        
        public string AdviseHostName {
            get {
                return this.adviseHostNameField;
            }
            set {
                this.adviseHostNameField = value;
            }
        }
        
        public string SchemaVersion {
            get {
                return this.schemaVersionField;
            }
            set {
                this.schemaVersionField = value;
            }
        }
        
        public int ReportingFrequency {
            get {
                return this.reportingFrequencyField;
            }
            set {
                this.reportingFrequencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReportingFrequencySpecified {
            get {
                return this.reportingFrequencyFieldSpecified;
            }
            set {
                this.reportingFrequencyFieldSpecified = value;
            }
        }
        
        public string ReportingGroup {
            get {
                return this.reportingGroupField;
            }
            set {
                this.reportingGroupField = value;
            }
        }
        
        public string ReportingNickname {
            get {
                return this.reportingNicknameField;
            }
            set {
                this.reportingNicknameField = value;
            }
        }
        
        public string ReportingSoapUri {
            get {
                return this.reportingSoapUriField;
            }
            set {
                this.reportingSoapUriField = value;
            }
        }
    }
}
