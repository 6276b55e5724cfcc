namespace Xsquare.UI.XsquareProxy {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.torbetor.tv/XMLSchema/Metadatas/")]
    public class ClipType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private XFile_Clip_InfosType xFile_Clip_InfosField;
        
        private Other_Clip_InfosType other_Clip_InfosField;
        
        private string umIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public XFile_Clip_InfosType XFile_Clip_Infos {
            get {
                return this.xFile_Clip_InfosField;
            }
            set {
                this.xFile_Clip_InfosField = value;
                this.RaisePropertyChanged("XFile_Clip_Infos");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Other_Clip_InfosType Other_Clip_Infos {
            get {
                return this.other_Clip_InfosField;
            }
            set {
                this.other_Clip_InfosField = value;
                this.RaisePropertyChanged("Other_Clip_Infos");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
