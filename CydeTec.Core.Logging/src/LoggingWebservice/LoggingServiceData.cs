using System;
using System.ComponentModel;

namespace CydeTec.Core.Logging.LoggingWebservice
{
    /// <summary>
    /// Data object to be sent to webservice for logging
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoggingServiceData", Namespace="http://logging.example/services")]
    public partial class LoggingServiceData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Diagnostics.TraceEventType SeverityField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string SourceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string StacktraceField;

        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Message
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        /// <summary>
        /// Severity
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Diagnostics.TraceEventType Severity {
            get {
                return this.SeverityField;
            }
            set {
                if ((this.SeverityField.Equals(value) != true)) {
                    this.SeverityField = value;
                    this.RaisePropertyChanged("Severity");
                }
            }
        }
        
        /// <summary>
        /// Source
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        /// <summary>
        /// Stacktrace
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Stacktrace {
            get {
                return this.StacktraceField;
            }
            set {
                if ((object.ReferenceEquals(this.StacktraceField, value) != true)) {
                    this.StacktraceField = value;
                    this.RaisePropertyChanged("Stacktrace");
                }
            }
        }
        
        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises the property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
