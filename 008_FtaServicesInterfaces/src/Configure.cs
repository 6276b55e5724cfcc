namespace Fta.Services.Interfaces
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.vendor.example/XMLSchema/XTAConfig/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.vendor.example/XMLSchema/XTAConfig/", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CustomXsd", "1.0.4.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Configure {
        private ConfigureRequest requestField;
        public ConfigureRequest request {
            get { return this.requestField; }
            set { this.requestField = value; }
        }
    }
}
