namespace Dorvodor.Registration.Api.DorvodorRegistrationService {
    
    
    /// <summary>
    /// Represents the SO_SoftwareDetails data structure.
    /// This object is a detailed list of a product including registration status and an optional error message.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SO_SoftwareDetails", Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    internal sealed class SO_SoftwareDetails : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds any elements the service sends that this class has no member for, so they survive
        /// a read and re-write through DataContractSerializer. It is marked NonSerialized so binary
        /// formatting of this class skips it.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionData;
        
        /// <summary>
        /// OptionalField only lets binary deserialization accept data that lacks this field. The
        /// wire contract comes from the DataMember properties below. With no Order set,
        /// DataContractSerializer writes those properties in alphabetical order of their names.
        /// Renaming a property therefore changes its element name and can move it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ActivationRenewedDtField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EquipmentDetailField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ErrorCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Dorvodor.Registration.Api.DorvodorRegistrationService.Error ErrorDetailField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int GracePeriodField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSubscriptionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsValidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RegisterDtField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime SubscriptionEndDtField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// DataContractSerializer fills this on read and writes its contents back on write.
        /// Replacing or clearing it drops any unknown elements received.
        /// </summary>
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionData;
            }
            set {
                this.extensionData = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the value of the ActivationRenewedDt data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime ActivationRenewedDt {
            // DateTime members are not nullable. When the service omits the element, the value
            // stays at DateTime.MinValue, so a caller cannot tell a missing date from a real one
            // by the value alone. The same holds for RegisterDt and SubscriptionEndDt.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the EquipmentDetail data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string EquipmentDetail {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the ErrorCode data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int ErrorCode {
            // An omitted element leaves 0 here.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the ErrorDetail data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal Dorvodor.Registration.Api.DorvodorRegistrationService.Error ErrorDetail {
            // Null when the service sends no error object.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the GracePeriod data member.
        /// The number of days software has left to validate registration before
        /// it will no longer run.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int GracePeriod {
            // An omitted element loads as 0, which is indistinguishable from a sent value of zero
            // days.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the IsSubscription data member.
        /// Indicates that software is configured as a paid subscription.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsSubscription {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the IsValid data member.
        /// Indicates that software is properly registered with the appropriate server.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsValid {
            // An omitted element loads as false.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the RegisterDt data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime RegisterDt {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the SubscriptionEndDt data member.
        /// The date subscription period ends.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime SubscriptionEndDt {
            get;
            set;
        }
        
        /// <summary>
        /// The event is implemented explicitly, so it is reachable only through an
        /// INotifyPropertyChanged reference. Browsable(false) hides it from designer property
        /// grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged {
            add {
                this.PropertyChanged += value;
            }
            remove {
                this.PropertyChanged -= value;
            }
        }
        
        /// <summary>
        /// Maps each listed input to a fixed negative code. For example, 75 gives -27 and 94 gives
        /// -18. No listed input maps to -1, so -1 always means the input was not one of the listed
        /// values. This includes 0 and any negative input. The method has no state, so the same
        /// input always gives the same result.
        /// </summary>
        internal static int MapStatusCode(int value) {
            switch (value) {
                case 68:
                    return -121;
                case 70:
                    return -125;
                case 72:
                    return -119;
                case 75:
                    return -27;
                case 76:
                    return -28;
                case 78:
                    return -16;
                case 79:
                    return -20;
                case 80:
                    return -31;
                case 81:
                    return -21;
                case 82:
                    return -127;
                case 86:
                    return -13;
                case 89:
                    return -23;
                case 94:
                    return -18;
                // Anything not listed above, including codes added later on the sending side, ends
                // up here until a case is added.
                default:
                    return -1;
            }
        }
    }
    
    /// <summary>
    /// Represents the Error data structure.
    /// This is an error object that contains the details of an error in the Registration API.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Error", Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    internal sealed class Error : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Same round-trip and binary-formatting rules as the extension data on SO_SoftwareDetails.
        /// The contract Name "Error" and its namespace must match what the service sends for
        /// ErrorDetail to load.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionData;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ErrorCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorHeaderField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HideDetailField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StackTraceField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionData;
            }
            set {
                this.extensionData = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the value of the ErrorCode data member.
        /// A numeric identity to the source error.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int ErrorCode {
            // An omitted element loads as 0.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the ErrorHeader data member.
        /// Provides a display style heading to the error.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string ErrorHeader {
            // Null when omitted. Callers that display this text need to handle that case.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the ErrorMessage data member.
        /// Provides further detailed message about the error.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string ErrorMessage {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the HideDetail data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool HideDetail {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the StackTrace data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string StackTrace {
            get;
            set;
        }
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged {
            add {
                this.PropertyChanged += value;
            }
            remove {
                this.PropertyChanged -= value;
            }
        }
    }
    
    /// <summary>
    /// Represents the SO_SoftwareUpdate data structure.
    /// This object describes a software update offered for a product.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SO_SoftwareUpdate", Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    internal sealed class SO_SoftwareUpdate : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Same round-trip and binary-formatting rules as the extension data on SO_SoftwareDetails.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionData;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DownloadUrlField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FourthField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsUpgradeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MajorField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MinorField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string[]> MiscDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ThirdField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionData;
            }
            set {
                this.extensionData = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the value of the DownloadUrl data member.
        /// Indicates the full path location and file name to where the software can
        /// be obtained for updating.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string DownloadUrl {
            // Loaded as plain text. Nothing here checks that it forms a valid URI.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the Fourth data member.
        /// Indicates the fourth numeral of the version.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int Fourth {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the IsUpgrade data member.
        /// Indicates the update is a major upgrade.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsUpgrade {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the Major data member.
        /// Indicates the first or left-most numeral of the version.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int Major {
            // The version is split across Major, Minor, Third and Fourth. Members 2, 5, 0 and 13
            // describe version 2.5.0.13. Any omitted part loads as 0. Because of alphabetical
            // ordering, these four are not adjacent on the wire.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the Minor data member.
        /// Indicates the second numeral of the version.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int Minor {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the MiscData data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Collections.Generic.Dictionary<string, string[]> MiscData {
            // Null, not empty, when the element is omitted, so check it before enumerating. Each
            // value is an array of strings, and an individual array can itself be null.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the Name data member.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Name {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the value of the Third data member.
        /// Indicates the third numeral of the version.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int Third {
            get;
            set;
        }
        
        /// <summary>
        /// Explicit implementation, as on the other contract classes.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged {
            add {
                this.PropertyChanged += value;
            }
            remove {
                this.PropertyChanged -= value;
            }
        }
    }
}

internal sealed partial class InstallerDownloader : IRegistrationClient, System.IDisposable {
    
    /// <summary>
    /// Being readonly, this can only be assigned in a constructor or an initializer.
    /// </summary>
    private readonly InstallerCache installerCache;

    /// <summary>
    /// The setter is public and the type accepts null, so users of this property cannot assume it
    /// is set.
    /// </summary>
    public System.Uri DownloadUri { get; set; }
    
    /// <summary>
    /// This is a reference-type holder. Every piece of code holding the same InstallerReference
    /// sees it when TargetInstaller is replaced.
    /// </summary>
    internal sealed class InstallerReference {
        
        /// <summary>
        /// A public field that stays null until assigned.
        /// </summary>
        public Dorvodor.Registration.Api.Model.Installer TargetInstaller;
    }
}
