namespace Fta.Services.Interfaces
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Shutdown {
        private long securityCodeField;
        public long SecurityCode {
            get { return this.securityCodeField; }
            set { this.securityCodeField = value; }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ShutdownResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IsAlive {
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IsAliveResponse {
        
        private bool isAliveResultField;
        
        private bool isAliveResultFieldSpecified;
        
        public bool IsAliveResult {
            get {
                return this.isAliveResultField;
            }
            set {
                this.isAliveResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsAliveResultSpecified {
            get {
                return this.isAliveResultFieldSpecified;
            }
            set {
                this.isAliveResultFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCurrentSessionId {
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCurrentSessionIdResponse {
        private string getCurrentSessionIdResultField;
        public string GetCurrentSessionIdResult {
            get { return this.getCurrentSessionIdResultField; }
            set { this.getCurrentSessionIdResultField = value; }
        }
    }
}
