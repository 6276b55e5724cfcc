#pragma warning disable 1591

namespace ScanFolderAgent.Workflow {
    using Advise.Jobs;
    using System;
    using System.Activities;
    
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class ExtractConfigurationActivity : System.Activities.Activity, System.ComponentModel.ISupportInitialize, System.Activities.XamlIntegration.ICompiledExpressionRoot {
        
        private bool _contentLoaded;
        
        private System.Activities.InArgument<Advise.Jobs.Job> _Job;
        
        private System.Activities.OutArgument<Advise.Workflow.Common.Configuration> _Configuration;
        
        private System.Activities.InArgument<string> _AgentName;
        
        private System.Activities.OutArgument<Advise.Common.Activities.Configuration.AdviseConfiguration> _AdviseConfiguration;

        private Activity rootActivity;
        private object dataContextActivities;
        private bool forImplementation = true;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("XamlBuildTask", "4.0.0.0")]
        public ExtractConfigurationActivity() {
            this.InitializeComponent();
        }
        
        public System.Activities.InArgument<Advise.Jobs.Job> Job {
            get {
                return this._Job;
            }
            set {
                this._Job = value;
            }
        }
        
        public System.Activities.OutArgument<Advise.Workflow.Common.Configuration> Configuration {
            get {
                return this._Configuration;
            }
            set {
                this._Configuration = value;
            }
        }
        
        public System.Activities.InArgument<string> AgentName {
            get {
                return this._AgentName;
            }
            set {
                this._AgentName = value;
            }
        }
        
        public System.Activities.OutArgument<Advise.Common.Activities.Configuration.AdviseConfiguration> AdviseConfiguration {
            get {
                return this._AdviseConfiguration;
            }
            set {
                this._AdviseConfiguration = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("XamlBuildTask", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if ((this._contentLoaded == true)) {
                return;
            }
            this._contentLoaded = true;
            bool isInitialized = false;
            this.BeforeInitializeComponent(ref isInitialized);
            if ((isInitialized == true)) {
                return;
            }
            string resourceLocator = this.FindResource();
            System.IO.Stream s = typeof(ExtractConfigurationActivity).Assembly.GetManifestResourceStream(resourceLocator);
            System.Xml.XmlReader sr = null;
            System.Xaml.XamlReader subject = null;
            System.Xaml.XamlObjectWriter writer = null;
            try {
                System.Xaml.XamlSchemaContext sc = XamlStaticHelperNamespace._XamlStaticHelper.SchemaContext;
                sr = System.Xml.XmlReader.Create(s);
                System.Xaml.XamlXmlReaderSettings xrs = new System.Xaml.XamlXmlReaderSettings();
                xrs.LocalAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                xrs.AllowProtectedMembersOnRoot = true;
                subject = new System.Xaml.XamlXmlReader(sr, sc, xrs);
                System.Xaml.XamlObjectWriterSettings ows = new System.Xaml.XamlObjectWriterSettings();
                ows.RootObjectInstance = this;
                ows.AccessLevel = System.Xaml.Permissions.XamlAccessLevel.PrivateAccessTo(typeof(ExtractConfigurationActivity));
                writer = new System.Xaml.XamlObjectWriter(sc, ows);
                System.Xaml.XamlServices.Transform(subject, writer);
            }
            finally {
                if ((sr != null)) {
                    ((System.IDisposable)(sr)).Dispose();
                }
                if ((subject != null)) {
                    ((System.IDisposable)(subject)).Dispose();
                }
                if ((writer != null)) {
                    ((System.IDisposable)(writer)).Dispose();
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("XamlBuildTask", "4.0.0.0")]
        private string FindResource() {
            string[] resources = typeof(ExtractConfigurationActivity).Assembly.GetManifestResourceNames();
            for (int i = 0; (i < resources.Length); i = (i + 1)) {
                string resource = resources[i];
                if ((resource.Contains(".ExtractConfigurationActivity.g.xaml") || resource.Equals("ExtractConfigurationActivity.g.xaml"))) {
                    return resource;
                }
            }
            throw new System.InvalidOperationException("Resource not found.");
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("XamlBuildTask", "4.0.0.0")]
        void System.ComponentModel.ISupportInitialize.BeginInit() {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("XamlBuildTask", "4.0.0.0")]
        void System.ComponentModel.ISupportInitialize.EndInit() {
            this.InitializeComponent();
        }
        
        private void BeforeInitializeComponent(ref bool isInitialized) {
            if ((isInitialized == true)) {
                return;
            }
            System.Activities.XamlIntegration.ActivityXamlServices.InitializeComponent(typeof(ExtractConfigurationActivity), this);
            isInitialized = true;
        }


        #region XamlIntegration.ICompiledExpressionRoot Implementation

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public String GetLanguage() {
            return "C#";
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Object InvokeExpression(Int32 expressionId, System.Collections.Generic.IList<System.Activities.LocationReference> locations, System.Activities.ActivityContext activityContext) {
            if (this.rootActivity == null) { this.rootActivity = this; }
            if (dataContextActivities == null) { dataContextActivities = ExtractConfigurationActivity_TypedDataContext0.GetDataContextActivitiesHelper(this.rootActivity, this.forImplementation); } // DataContextActivitiesHelper
            switch (expressionId) 
            {
                case 0:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[0] == null)) { ctxCache[0] = new ExtractConfigurationActivity_TypedDataContext2(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2 accessor = (ExtractConfigurationActivity_TypedDataContext2)ctxCache[0];
                    return accessor.GetLocation<Advise.Jobs.DictionaryItem[]>(accessor.ValueType___Expr0Get, accessor.ValueType___Expr0Set, expressionId, this.rootActivity, activityContext);
                }
                case 1:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|Job} */
                    return accessor.ValueType___Expr1Get();
                }
                case 2:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|AgentName} */
                    return accessor.ValueType___Expr2Get();
                }
                case 3:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|new Configuration(Dictionary)} */
                    return accessor.ValueType___Expr3Get();
                }
                case 4:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[0] == null)) { ctxCache[0] = new ExtractConfigurationActivity_TypedDataContext2(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2 accessor = (ExtractConfigurationActivity_TypedDataContext2)ctxCache[0];
                    return accessor.GetLocation<Advise.Workflow.Common.Configuration>(accessor.ValueType___Expr4Get, accessor.ValueType___Expr4Set, expressionId, this.rootActivity, activityContext);
                }
                case 5:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|Configuration.ErrorFolder == null} */
                    return accessor.ValueType___Expr5Get();
                }
                case 6:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|new ArgumentNullException("ErrorFolder")} */
                    return accessor.ValueType___Expr6Get();
                }
                case 7:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|Configuration.XsquareUsername == null} */
                    return accessor.ValueType___Expr7Get();
                }
                case 8:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|new ArgumentNullException("XsquareUsername")} */
                    return accessor.ValueType___Expr8Get();
                }
                case 9:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|Configuration.XsquareUri == null} */
                    return accessor.ValueType___Expr9Get();
                }
                case 10:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|new ArgumentNullException("XsquareUri")} */
                    return accessor.ValueType___Expr10Get();
                }
                case 11:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[1] == null)) { ctxCache[1] = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly)ctxCache[1];
                    /* {context.Locations|new AdviseConfiguration { Username = Configuration.XsquareUsername, Password = Configuration.XsquarePassword, Uri = Configuration.XsquareUri }} */
                    return accessor.ValueType___Expr11Get();
                }
                case 12:
                {
                    System.Activities.XamlIntegration.CompiledDataContext[] ctxCache = ExtractConfigurationActivity_TypedDataContext2.GetCompiledDataContextCacheHelper(dataContextActivities, activityContext, this.rootActivity, this.forImplementation, (int)2); // CompiledDataContextCacheHelper
                    if ((ctxCache[0] == null)) { ctxCache[0] = new ExtractConfigurationActivity_TypedDataContext2(locations, activityContext, true); } // Accessing variables
                    ExtractConfigurationActivity_TypedDataContext2 accessor = (ExtractConfigurationActivity_TypedDataContext2)ctxCache[0];
                    return accessor.GetLocation<Advise.Common.Activities.Configuration.AdviseConfiguration>(accessor.ValueType___Expr12Get, accessor.ValueType___Expr12Set, expressionId, this.rootActivity, activityContext);
                }
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Object InvokeExpression(Int32 expressionId, System.Collections.Generic.IList<System.Activities.Location> locations) {
            if (this.rootActivity == null) { this.rootActivity = this; }
            switch (expressionId) 
            {
                case 0:
                {
                    ExtractConfigurationActivity_TypedDataContext2 accessor = new ExtractConfigurationActivity_TypedDataContext2(locations, true); // Accessing variables
                    return accessor.GetLocation<Advise.Jobs.DictionaryItem[]>(accessor.ValueType___Expr0Get, accessor.ValueType___Expr0Set);
                }
                case 1:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|Job} */
                    return accessor.ValueType___Expr1Get();
                }
                case 2:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|AgentName} */
                    return accessor.ValueType___Expr2Get();
                }
                case 3:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|new Configuration(Dictionary)} */
                    return accessor.ValueType___Expr3Get();
                }
                case 4:
                {
                    ExtractConfigurationActivity_TypedDataContext2 accessor = new ExtractConfigurationActivity_TypedDataContext2(locations, true); // Accessing variables
                    return accessor.GetLocation<Advise.Workflow.Common.Configuration>(accessor.ValueType___Expr4Get, accessor.ValueType___Expr4Set);
                }
                case 5:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|Configuration.ErrorFolder == null} */
                    return accessor.ValueType___Expr5Get();
                }
                case 6:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|new ArgumentNullException("ErrorFolder")} */
                    return accessor.ValueType___Expr6Get();
                }
                case 7:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|Configuration.XsquareUsername == null} */
                    return accessor.ValueType___Expr7Get();
                }
                case 8:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|new ArgumentNullException("XsquareUsername")} */
                    return accessor.ValueType___Expr8Get();
                }
                case 9:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|Configuration.XsquareUri == null} */
                    return accessor.ValueType___Expr9Get();
                }
                case 10:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|new ArgumentNullException("XsquareUri")} */
                    return accessor.ValueType___Expr10Get();
                }
                case 11:
                {
                    ExtractConfigurationActivity_TypedDataContext2_ForReadOnly accessor = new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locations, true); // Accessing variables
                    /* {context.Locations|new AdviseConfiguration { Username = Configuration.XsquareUsername, Password = Configuration.XsquarePassword, Uri = Configuration.XsquareUri }} */
                    return accessor.ValueType___Expr11Get();
                }
                case 12:
                {
                    ExtractConfigurationActivity_TypedDataContext2 accessor = new ExtractConfigurationActivity_TypedDataContext2(locations, true); // Accessing variables
                    return accessor.GetLocation<Advise.Common.Activities.Configuration.AdviseConfiguration>(accessor.ValueType___Expr12Get, accessor.ValueType___Expr12Set);
                }
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Boolean CanExecuteExpression(String expressionText, Boolean isReference, System.Collections.Generic.IList<System.Activities.LocationReference> locations, out Int32 expressionId) {
            if (isReference) {
                if ((expressionText == "Dictionary")) {
                    if (ExtractConfigurationActivity_TypedDataContext2.Validate(locations, true, (int)0)) { expressionId = 0; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "Job")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 1; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "AgentName")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 2; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "new Configuration(Dictionary)")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 3; return true; }
                }
            }
            if (isReference) {
                if ((expressionText == "Configuration")) {
                    if (ExtractConfigurationActivity_TypedDataContext2.Validate(locations, true, (int)0)) { expressionId = 4; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "Configuration.ErrorFolder == null")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 5; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "new ArgumentNullException(\"ErrorFolder\")")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 6; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "Configuration.XsquareUsername == null")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 7; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "new ArgumentNullException(\"XsquareUsername\")")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 8; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "Configuration.XsquareUri == null")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 9; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "new ArgumentNullException(\"XsquareUri\")")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 10; return true; }
                }
            }
            if ((isReference == false)) {
                if ((expressionText == "new AdviseConfiguration { Username = Configuration.XsquareUsername, Password = Configuration.XsquarePassword, Uri = Configuration.XsquareUri }")) {
                    if (ExtractConfigurationActivity_TypedDataContext2_ForReadOnly.Validate(locations, true, (int)0)) { expressionId = 11; return true; }
                }
            }
            if (isReference) {
                if ((expressionText == "AdviseConfiguration")) {
                    if (ExtractConfigurationActivity_TypedDataContext2.Validate(locations, true, (int)0)) { expressionId = 12; return true; }
                }
            }
            expressionId = (int)(-1);
            return false;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public System.Collections.Generic.IList<String> GetRequiredLocations(Int32 expressionId) {
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public System.Linq.Expressions.Expression GetExpressionTreeForExpression(Int32 expressionId, System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences) {
            switch (expressionId) 
            {
                case 0:
                return new ExtractConfigurationActivity_TypedDataContext2(locationReferences).__Expr0GetTree();
                case 1:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr1GetTree();
                case 2:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr2GetTree();
                case 3:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr3GetTree();
                case 4:
                return new ExtractConfigurationActivity_TypedDataContext2(locationReferences).__Expr4GetTree();
                case 5:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr5GetTree();
                case 6:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr6GetTree();
                case 7:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr7GetTree();
                case 8:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr8GetTree();
                case 9:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr9GetTree();
                case 10:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr10GetTree();
                case 11:
                return new ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(locationReferences).__Expr11GetTree();
                case 12:
                return new ExtractConfigurationActivity_TypedDataContext2(locationReferences).__Expr12GetTree();
            }
            return null;
        }

        #endregion
                
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        class ExtractConfigurationActivity_TypedDataContext0 : System.Activities.XamlIntegration.CompiledDataContext {
            
            private static int expectedLocationsCount;

            private int locationsOffset;

            public ExtractConfigurationActivity_TypedDataContext0(System.Collections.Generic.IList<System.Activities.LocationReference> locations, System.Activities.ActivityContext activityContext, bool computelocationsOffset) : 
                    base(locations, activityContext) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext0(System.Collections.Generic.IList<System.Activities.Location> locations, bool computelocationsOffset) : 
                    base(locations) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext0(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences) : 
                    base(locationReferences) {
            }

            //GetDataContextActivities
            internal static object GetDataContextActivitiesHelper(System.Activities.Activity compiledRoot, bool forImplementation) {
                    return GetDataContextActivities(compiledRoot, forImplementation);
            }

            //GetCompiledDataContextCache
            internal static System.Activities.XamlIntegration.CompiledDataContext[] GetCompiledDataContextCacheHelper(object dataContextActivities, System.Activities.ActivityContext activityContext, System.Activities.Activity compiledRoot, bool forImplementation, int compiledDataContextCount) {
                    return GetCompiledDataContextCache(dataContextActivities, activityContext, compiledRoot, forImplementation, compiledDataContextCount);
            }

            public virtual void SetLocationsOffset(int locationsOffsetValue) {
                this.locationsOffset = locationsOffsetValue;
            }

            public static bool Validate(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences, bool validateLocationCount, int offset) {
                if ((validateLocationCount && (locationReferences.Count < 0))) {
                    return false;
                }
                expectedLocationsCount = 0;
                return true;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        class ExtractConfigurationActivity_TypedDataContext0_ForReadOnly : System.Activities.XamlIntegration.CompiledDataContext {
            
            private static int expectedLocationsCount;

            private int locationsOffset;

            public ExtractConfigurationActivity_TypedDataContext0_ForReadOnly(System.Collections.Generic.IList<System.Activities.LocationReference> locations, System.Activities.ActivityContext activityContext, bool computelocationsOffset) : 
                    base(locations, activityContext) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext0_ForReadOnly(System.Collections.Generic.IList<System.Activities.Location> locations, bool computelocationsOffset) : 
                    base(locations) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext0_ForReadOnly(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences) : 
                    base(locationReferences) {
            }

            //GetDataContextActivities
            internal static object GetDataContextActivitiesHelper(System.Activities.Activity compiledRoot, bool forImplementation) {
                    return GetDataContextActivities(compiledRoot, forImplementation);
            }

            //GetCompiledDataContextCache
            internal static System.Activities.XamlIntegration.CompiledDataContext[] GetCompiledDataContextCacheHelper(object dataContextActivities, System.Activities.ActivityContext activityContext, System.Activities.Activity compiledRoot, bool forImplementation, int compiledDataContextCount) {
                    return GetCompiledDataContextCache(dataContextActivities, activityContext, compiledRoot, forImplementation, compiledDataContextCount);
            }

            public virtual void SetLocationsOffset(int locationsOffsetValue) {
                this.locationsOffset = locationsOffsetValue;
            }

            public static bool Validate(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences, bool validateLocationCount, int offset) {
                if ((validateLocationCount && (locationReferences.Count < 0))) {
                    return false;
                }
                expectedLocationsCount = 0;
                return true;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        class ExtractConfigurationActivity_TypedDataContext1 : ExtractConfigurationActivity_TypedDataContext0 {
            
            private static int expectedLocationsCount;

            private int locationsOffset;

            public ExtractConfigurationActivity_TypedDataContext1(System.Collections.Generic.IList<System.Activities.LocationReference> locations, System.Activities.ActivityContext activityContext, bool computelocationsOffset) : 
                    base(locations, activityContext, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext1(System.Collections.Generic.IList<System.Activities.Location> locations, bool computelocationsOffset) : 
                    base(locations, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext1(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences) : 
                    base(locationReferences) {
            }

            protected Advise.Common.Activities.Configuration.AdviseConfiguration AdviseConfiguration {
                get {
                    return ((Advise.Common.Activities.Configuration.AdviseConfiguration)(this.GetVariableValue(this.locationsOffset)));
                }
                set {
                    this.SetVariableValue(this.locationsOffset, value);
                }
            }

            protected Advise.Workflow.Common.Configuration Configuration {
                get {
                    return ((Advise.Workflow.Common.Configuration)(this.GetVariableValue((1 + this.locationsOffset))));
                }
                set {
                    this.SetVariableValue((1 + this.locationsOffset), value);
                }
            }

            protected Advise.Jobs.Job Job {
                get {
                    return ((Advise.Jobs.Job)(this.GetVariableValue((2 + this.locationsOffset))));
                }
                set {
                    this.SetVariableValue((2 + this.locationsOffset), value);
                }
            }
            
            protected System.String AgentName {
                get {
                    return ((System.String)(this.GetVariableValue((3 + this.locationsOffset))));
                }
                set {
                    this.SetVariableValue((3 + this.locationsOffset), value);
                }
            }

            //GetCompiledDataContextCache
            internal static System.Activities.XamlIntegration.CompiledDataContext[] GetCompiledDataContextCacheHelper(object dataContextActivities, System.Activities.ActivityContext activityContext, System.Activities.Activity compiledRoot, bool forImplementation, int compiledDataContextCount) {
                    return GetCompiledDataContextCache(dataContextActivities, activityContext, compiledRoot, forImplementation, compiledDataContextCount);
            }

            public override void SetLocationsOffset(int locationsOffsetValue) {
                this.locationsOffset = locationsOffsetValue;
                base.SetLocationsOffset(this.locationsOffset);
            }

            public static new bool Validate(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences, bool validateLocationCount, int offset) {
                if ((validateLocationCount && (locationReferences.Count < 4))) {
                    return false;
                }
                if (validateLocationCount) {
                    offset = (locationReferences.Count - 4);
                }
                expectedLocationsCount = 4;
                if (((locationReferences[offset].Name != "AdviseConfiguration") 
                            || (locationReferences[offset].Type != typeof(Advise.Common.Activities.Configuration.AdviseConfiguration)))) {
                    return false;
                }
                if (((locationReferences[(offset + 1)].Name != "Configuration") 
                            || (locationReferences[(offset + 1)].Type != typeof(Advise.Workflow.Common.Configuration)))) {
                    return false;
                }
                if (((locationReferences[(offset + 2)].Name != "Job") 
                            || (locationReferences[(offset + 2)].Type != typeof(Advise.Jobs.Job)))) {
                    return false;
                }
                if (((locationReferences[(offset + 3)].Name != "AgentName") 
                            || (locationReferences[(offset + 3)].Type != typeof(System.String)))) {
                    return false;
                }
                return ExtractConfigurationActivity_TypedDataContext0.Validate(locationReferences, false, offset);
            }
        }
                
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        class ExtractConfigurationActivity_TypedDataContext1_ForReadOnly : ExtractConfigurationActivity_TypedDataContext0_ForReadOnly {
            
            private static int expectedLocationsCount;

            private int locationsOffset;

            public ExtractConfigurationActivity_TypedDataContext1_ForReadOnly(System.Collections.Generic.IList<System.Activities.LocationReference> locations, System.Activities.ActivityContext activityContext, bool computelocationsOffset) : 
                    base(locations, activityContext, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext1_ForReadOnly(System.Collections.Generic.IList<System.Activities.Location> locations, bool computelocationsOffset) : 
                    base(locations, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext1_ForReadOnly(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences) : 
                    base(locationReferences) {
            }

            protected Advise.Common.Activities.Configuration.AdviseConfiguration AdviseConfiguration {
                get {
                    return ((Advise.Common.Activities.Configuration.AdviseConfiguration)(this.GetVariableValue(this.locationsOffset)));
                }
            }

            protected Advise.Workflow.Common.Configuration Configuration {
                get {
                    return ((Advise.Workflow.Common.Configuration)(this.GetVariableValue((1 + this.locationsOffset))));
                }
            }

            protected Advise.Jobs.Job Job {
                get {
                    return ((Advise.Jobs.Job)(this.GetVariableValue((2 + this.locationsOffset))));
                }
            }
            
            protected System.String AgentName {
                get {
                    return ((System.String)(this.GetVariableValue((3 + this.locationsOffset))));
                }
            }

            //GetCompiledDataContextCache
            internal static System.Activities.XamlIntegration.CompiledDataContext[] GetCompiledDataContextCacheHelper(object dataContextActivities, System.Activities.ActivityContext activityContext, System.Activities.Activity compiledRoot, bool forImplementation, int compiledDataContextCount) {
                    return GetCompiledDataContextCache(dataContextActivities, activityContext, compiledRoot, forImplementation, compiledDataContextCount);
            }

            public override void SetLocationsOffset(int locationsOffsetValue) {
                this.locationsOffset = locationsOffsetValue;
                base.SetLocationsOffset(this.locationsOffset);
            }

            public static new bool Validate(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences, bool validateLocationCount, int offset) {
                if ((validateLocationCount && (locationReferences.Count < 4))) {
                    return false;
                }
                if (validateLocationCount) {
                    offset = (locationReferences.Count - 4);
                }
                expectedLocationsCount = 4;
                if (((locationReferences[offset].Name != "AdviseConfiguration") 
                            || (locationReferences[offset].Type != typeof(Advise.Common.Activities.Configuration.AdviseConfiguration)))) {
                    return false;
                }
                if (((locationReferences[(offset + 1)].Name != "Configuration") 
                            || (locationReferences[(offset + 1)].Type != typeof(Advise.Workflow.Common.Configuration)))) {
                    return false;
                }
                if (((locationReferences[(offset + 2)].Name != "Job") 
                            || (locationReferences[(offset + 2)].Type != typeof(Advise.Jobs.Job)))) {
                    return false;
                }
                if (((locationReferences[(offset + 3)].Name != "AgentName") 
                            || (locationReferences[(offset + 3)].Type != typeof(System.String)))) {
                    return false;
                }
                return ExtractConfigurationActivity_TypedDataContext0_ForReadOnly.Validate(locationReferences, false, offset);
            }
        }
                
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        class ExtractConfigurationActivity_TypedDataContext2 : ExtractConfigurationActivity_TypedDataContext1 {
            
            private static int expectedLocationsCount;

            private int locationsOffset;

            public ExtractConfigurationActivity_TypedDataContext2(System.Collections.Generic.IList<System.Activities.LocationReference> locations, System.Activities.ActivityContext activityContext, bool computelocationsOffset) : 
                    base(locations, activityContext, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext2(System.Collections.Generic.IList<System.Activities.Location> locations, bool computelocationsOffset) : 
                    base(locations, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext2(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences) : 
                    base(locationReferences) {
            }

            protected Advise.Jobs.DictionaryItem[] Dictionary {
                get {
                    return ((Advise.Jobs.DictionaryItem[])(this.GetVariableValue((4 + this.locationsOffset))));
                }
                set {
                    this.SetVariableValue((4 + this.locationsOffset), value);
                }
            }

            //GetCompiledDataContextCache
            internal static System.Activities.XamlIntegration.CompiledDataContext[] GetCompiledDataContextCacheHelper(object dataContextActivities, System.Activities.ActivityContext activityContext, System.Activities.Activity compiledRoot, bool forImplementation, int compiledDataContextCount) {
                    return GetCompiledDataContextCache(dataContextActivities, activityContext, compiledRoot, forImplementation, compiledDataContextCount);
            }

            public override void SetLocationsOffset(int locationsOffsetValue) {
                this.locationsOffset = locationsOffsetValue;
                base.SetLocationsOffset(this.locationsOffset);
            }

            internal System.Linq.Expressions.Expression __Expr0GetTree() {
                System.Linq.Expressions.Expression<System.Func<Advise.Jobs.DictionaryItem[]>> expressionTreeMaker = () => this.Dictionary;
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public Advise.Jobs.DictionaryItem[] __Expr0Get() {
                return this.Dictionary;
            }
            public Advise.Jobs.DictionaryItem[] ValueType___Expr0Get() {
                this.GetValueTypeValues();
                return this.__Expr0Get();
            }
            [System.Diagnostics.DebuggerHidden]
            public void __Expr0Set(Advise.Jobs.DictionaryItem[] value) {
                this.Dictionary = value;
            }
            public void ValueType___Expr0Set(Advise.Jobs.DictionaryItem[] value) {
                this.GetValueTypeValues();
                this.__Expr0Set(value);
                this.SetValueTypeValues();
            }

            internal System.Linq.Expressions.Expression __Expr4GetTree() {
                System.Linq.Expressions.Expression<System.Func<Advise.Workflow.Common.Configuration>> expressionTreeMaker = () => this.Configuration;
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public Advise.Workflow.Common.Configuration __Expr4Get() {
                return this.Configuration;
            }
            public Advise.Workflow.Common.Configuration ValueType___Expr4Get() {
                this.GetValueTypeValues();
                return this.__Expr4Get();
            }
            [System.Diagnostics.DebuggerHidden]
            public void __Expr4Set(Advise.Workflow.Common.Configuration value) {
                this.Configuration = value;
            }
            public void ValueType___Expr4Set(Advise.Workflow.Common.Configuration value) {
                this.GetValueTypeValues();
                this.__Expr4Set(value);
                this.SetValueTypeValues();
            }

            internal System.Linq.Expressions.Expression __Expr12GetTree() {
                System.Linq.Expressions.Expression<System.Func<Advise.Common.Activities.Configuration.AdviseConfiguration>> expressionTreeMaker = () => this.AdviseConfiguration;
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public Advise.Common.Activities.Configuration.AdviseConfiguration __Expr12Get() {
                return this.AdviseConfiguration;
            }
            public Advise.Common.Activities.Configuration.AdviseConfiguration ValueType___Expr12Get() {
                this.GetValueTypeValues();
                return this.__Expr12Get();
            }
            [System.Diagnostics.DebuggerHidden]
            public void __Expr12Set(Advise.Common.Activities.Configuration.AdviseConfiguration value) {
                this.AdviseConfiguration = value;
            }
            public void ValueType___Expr12Set(Advise.Common.Activities.Configuration.AdviseConfiguration value) {
                this.GetValueTypeValues();
                this.__Expr12Set(value);
                this.SetValueTypeValues();
            }

            public static new bool Validate(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences, bool validateLocationCount, int offset) {
                if ((validateLocationCount && (locationReferences.Count < 5))) {
                    return false;
                }
                if (validateLocationCount) {
                    offset = (locationReferences.Count - 5);
                }
                expectedLocationsCount = 5;
                if (((locationReferences[(offset + 4)].Name != "Dictionary") 
                            || (locationReferences[(offset + 4)].Type != typeof(Advise.Jobs.DictionaryItem[])))) {
                    return false;
                }
                return ExtractConfigurationActivity_TypedDataContext1.Validate(locationReferences, false, offset);
            }
        }
                
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Activities", "4.0.0.0")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        class ExtractConfigurationActivity_TypedDataContext2_ForReadOnly : ExtractConfigurationActivity_TypedDataContext1_ForReadOnly {
            
            private static int expectedLocationsCount;

            private int locationsOffset;

            public ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(System.Collections.Generic.IList<System.Activities.LocationReference> locations, System.Activities.ActivityContext activityContext, bool computelocationsOffset) : 
                    base(locations, activityContext, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(System.Collections.Generic.IList<System.Activities.Location> locations, bool computelocationsOffset) : 
                    base(locations, false) {
                if (computelocationsOffset) {
                    this.SetLocationsOffset(locations.Count - expectedLocationsCount);
                }
            }

            public ExtractConfigurationActivity_TypedDataContext2_ForReadOnly(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences) : 
                    base(locationReferences) {
            }

            protected Advise.Jobs.DictionaryItem[] Dictionary {
                get {
                    return ((Advise.Jobs.DictionaryItem[])(this.GetVariableValue((4 + this.locationsOffset))));
                }
            }

            //GetCompiledDataContextCache
            internal static System.Activities.XamlIntegration.CompiledDataContext[] GetCompiledDataContextCacheHelper(object dataContextActivities, System.Activities.ActivityContext activityContext, System.Activities.Activity compiledRoot, bool forImplementation, int compiledDataContextCount) {
                    return GetCompiledDataContextCache(dataContextActivities, activityContext, compiledRoot, forImplementation, compiledDataContextCount);
            }

            public override void SetLocationsOffset(int locationsOffsetValue) {
                this.locationsOffset = locationsOffsetValue;
                base.SetLocationsOffset(this.locationsOffset);
            }

            internal System.Linq.Expressions.Expression __Expr1GetTree() {
                System.Linq.Expressions.Expression<System.Func<Advise.Jobs.Job>> expressionTreeMaker = () => this.Job;
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public Advise.Jobs.Job __Expr1Get() {
                return this.Job;
            }
            public Advise.Jobs.Job ValueType___Expr1Get() {
                this.GetValueTypeValues();
                return this.__Expr1Get();
            }

            internal System.Linq.Expressions.Expression __Expr2GetTree() {
                System.Linq.Expressions.Expression<System.Func<System.String>> expressionTreeMaker = () => this.AgentName;
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public System.String __Expr2Get() {
                return this.AgentName;
            }
            public System.String ValueType___Expr2Get() {
                this.GetValueTypeValues();
                return this.__Expr2Get();
            }

            internal System.Linq.Expressions.Expression __Expr3GetTree() {
                System.Reflection.ConstructorInfo constructorInfo = typeof(Advise.Workflow.Common.Configuration).GetConstructor(new System.Type[] {
                            typeof(System.Collections.Generic.IEnumerable<Advise.Jobs.DictionaryItem>)});
                System.Linq.Expressions.Expression<System.Func<Advise.Workflow.Common.Configuration>> expressionTreeMaker = () => new Advise.Workflow.Common.Configuration(this.Dictionary);
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public Advise.Workflow.Common.Configuration __Expr3Get() {
                return new Advise.Workflow.Common.Configuration(this.Dictionary);
            }
            public Advise.Workflow.Common.Configuration ValueType___Expr3Get() {
                this.GetValueTypeValues();
                return this.__Expr3Get();
            }

            internal System.Linq.Expressions.Expression __Expr5GetTree() {
                System.Linq.Expressions.Expression<System.Func<System.Boolean>> expressionTreeMaker = () => (this.Configuration.ErrorFolder == null);
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public System.Boolean __Expr5Get() {
                return (this.Configuration.ErrorFolder == null);
            }
            public System.Boolean ValueType___Expr5Get() {
                this.GetValueTypeValues();
                return this.__Expr5Get();
            }

            internal System.Linq.Expressions.Expression __Expr6GetTree() {
                System.Reflection.ConstructorInfo constructorInfo = typeof(System.ArgumentNullException).GetConstructor(new System.Type[] {
                            typeof(System.String)});
                System.Linq.Expressions.Expression<System.Func<System.Exception>> expressionTreeMaker = () => new System.ArgumentNullException("ErrorFolder");
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public System.Exception __Expr6Get() {
                return new System.ArgumentNullException("ErrorFolder");
            }
            public System.Exception ValueType___Expr6Get() {
                this.GetValueTypeValues();
                return this.__Expr6Get();
            }

            internal System.Linq.Expressions.Expression __Expr7GetTree() {
                System.Linq.Expressions.Expression<System.Func<System.Boolean>> expressionTreeMaker = () => (this.Configuration.XsquareUsername == null);
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public System.Boolean __Expr7Get() {
                return (this.Configuration.XsquareUsername == null);
            }
            public System.Boolean ValueType___Expr7Get() {
                this.GetValueTypeValues();
                return this.__Expr7Get();
            }

            internal System.Linq.Expressions.Expression __Expr8GetTree() {
                System.Reflection.ConstructorInfo constructorInfo = typeof(System.ArgumentNullException).GetConstructor(new System.Type[] {
                            typeof(System.String)});
                System.Linq.Expressions.Expression<System.Func<System.Exception>> expressionTreeMaker = () => new System.ArgumentNullException("XsquareUsername");
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public System.Exception __Expr8Get() {
                return new System.ArgumentNullException("XsquareUsername");
            }
            public System.Exception ValueType___Expr8Get() {
                this.GetValueTypeValues();
                return this.__Expr8Get();
            }

            internal System.Linq.Expressions.Expression __Expr9GetTree() {
                System.Linq.Expressions.Expression<System.Func<System.Boolean>> expressionTreeMaker = () => (this.Configuration.XsquareUri == null);
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public System.Boolean __Expr9Get() {
                return (this.Configuration.XsquareUri == null);
            }
            public System.Boolean ValueType___Expr9Get() {
                this.GetValueTypeValues();
                return this.__Expr9Get();
            }

            internal System.Linq.Expressions.Expression __Expr10GetTree() {
                System.Reflection.ConstructorInfo constructorInfo = typeof(System.ArgumentNullException).GetConstructor(new System.Type[] {
                            typeof(System.String)});
                System.Linq.Expressions.Expression<System.Func<System.Exception>> expressionTreeMaker = () => new System.ArgumentNullException("XsquareUri");
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public System.Exception __Expr10Get() {
                return new System.ArgumentNullException("XsquareUri");
            }
            public System.Exception ValueType___Expr10Get() {
                this.GetValueTypeValues();
                return this.__Expr10Get();
            }

            internal System.Linq.Expressions.Expression __Expr11GetTree() {
                System.Linq.Expressions.NewExpression newExpression = System.Linq.Expressions.Expression.New(typeof(Advise.Common.Activities.Configuration.AdviseConfiguration).GetConstructor(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null), new System.Linq.Expressions.Expression[0]);
                System.Linq.Expressions.Expression<System.Func<Advise.Common.Activities.Configuration.AdviseConfiguration>> expressionTreeMaker = () => new Advise.Common.Activities.Configuration.AdviseConfiguration { Username = this.Configuration.XsquareUsername, Password = this.Configuration.XsquarePassword, Uri = this.Configuration.XsquareUri };
                return this.RewriteExpressionTree(expressionTreeMaker);
            }
            [System.Diagnostics.DebuggerHidden]
            public Advise.Common.Activities.Configuration.AdviseConfiguration __Expr11Get() {
                return new Advise.Common.Activities.Configuration.AdviseConfiguration { Username = this.Configuration.XsquareUsername, Password = this.Configuration.XsquarePassword, Uri = this.Configuration.XsquareUri };
            }
            public Advise.Common.Activities.Configuration.AdviseConfiguration ValueType___Expr11Get() {
                this.GetValueTypeValues();
                return this.__Expr11Get();
            }

            public static new bool Validate(System.Collections.Generic.IList<System.Activities.LocationReference> locationReferences, bool validateLocationCount, int offset) {
                if ((validateLocationCount && (locationReferences.Count < 5))) {
                    return false;
                }
                if (validateLocationCount) {
                    offset = (locationReferences.Count - 5);
                }
                expectedLocationsCount = 5;
                if (((locationReferences[(offset + 4)].Name != "Dictionary") 
                            || (locationReferences[(offset + 4)].Type != typeof(Advise.Jobs.DictionaryItem[])))) {
                    return false;
                }
                return ExtractConfigurationActivity_TypedDataContext1_ForReadOnly.Validate(locationReferences, false, offset);
            }
        }
    }
}

#pragma warning restore 1591
