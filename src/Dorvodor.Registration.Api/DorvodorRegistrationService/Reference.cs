/*
 * Holds the data contracts that the registration service's messages are serialized to and from:
 * user details, a product key record and a product key status answer. Each class has one backing
 * field per data member. Each setter stores a new value and raises PropertyChanged only when it
 * differs, comparing strings by reference and value types with Equals. Members that the contract
 * does not declare are kept in ExtensionData, so they survive a read followed by a write.
 * ProductKeyStatus alone also converts implicitly to a nullable ActivationStatus.
 */
namespace Dorvodor.Registration.Api.DorvodorRegistrationService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// SO_UserDetails
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SO_UserDetails", Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    internal sealed class SO_UserDetails : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// SO_UserDetails: unknown members from an incoming message are kept here through
        /// IExtensibleDataObject. NonSerialized keeps the field out of the formatters that handle
        /// the type through its Serializable mark.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets a Serializable formatter read an older stream that lacks this field,
        /// leaving it at its default instead of failing; the same holds for every field marked this
        /// way below.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Address1Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Address2Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CityField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        /// <summary>
        /// An int, so a message that leaves ErrorCode out yields 0 rather than null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ErrorCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FullNameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrgNameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrgReferenceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneNumberField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostalCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RegionField;
        
        /// <summary>
        /// The wire name follows the property, so this member travels as Username with a lower-case
        /// n, unlike UserName in ProductKeyService.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UsernameField;
        
        /// <summary>
        /// Browsable(false) hides this from property grids; unlike the data members, its setter
        /// makes no change check and raises no event.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                // The serializer fills this with the unknown members it read, and writing the
                // object out again emits them unchanged.
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Internal visibility does not stop the data contract serializer, which reads and writes
        /// DataMember properties whatever their access.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Address1 {
            get {
                return this.Address1Field;
            }
            set {
                // A reference test: assigning an equal but separate string instance still raises
                // PropertyChanged, while assigning the same instance again raises nothing.
                if ((object.ReferenceEquals(this.Address1Field, value) != true)) {
                    this.Address1Field = value;
                    this.RaisePropertyChanged("Address1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Address2 {
            get {
                return this.Address2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Address2Field, value) != true)) {
                    this.Address2Field = value;
                    this.RaisePropertyChanged("Address2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string City {
            get {
                return this.CityField;
            }
            set {
                if ((object.ReferenceEquals(this.CityField, value) != true)) {
                    this.CityField = value;
                    this.RaisePropertyChanged("City");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string CountryCode {
            get {
                return this.CountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryCodeField, value) != true)) {
                    this.CountryCodeField = value;
                    this.RaisePropertyChanged("CountryCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int ErrorCode {
            get {
                return this.ErrorCodeField;
            }
            set {
                // Compared with int Equals, so the first write of 0 to a fresh object raises
                // nothing, because 0 is already the starting value.
                if ((this.ErrorCodeField.Equals(value) != true)) {
                    this.ErrorCodeField = value;
                    this.RaisePropertyChanged("ErrorCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string FullName {
            get {
                return this.FullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FullNameField, value) != true)) {
                    this.FullNameField = value;
                    this.RaisePropertyChanged("FullName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string OrgName {
            get {
                return this.OrgNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OrgNameField, value) != true)) {
                    this.OrgNameField = value;
                    this.RaisePropertyChanged("OrgName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string OrgReference {
            get {
                return this.OrgReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.OrgReferenceField, value) != true)) {
                    this.OrgReferenceField = value;
                    this.RaisePropertyChanged("OrgReference");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string PhoneNumber {
            get {
                return this.PhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneNumberField, value) != true)) {
                    this.PhoneNumberField = value;
                    this.RaisePropertyChanged("PhoneNumber");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string PostalCode {
            get {
                return this.PostalCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PostalCodeField, value) != true)) {
                    this.PostalCodeField = value;
                    this.RaisePropertyChanged("PostalCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Region {
            get {
                return this.RegionField;
            }
            set {
                if ((object.ReferenceEquals(this.RegionField, value) != true)) {
                    this.RegionField = value;
                    this.RaisePropertyChanged("Region");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Username {
            get {
                return this.UsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.UsernameField, value) != true)) {
                    this.UsernameField = value;
                    this.RaisePropertyChanged("Username");
                }
            }
        }
        
        /// <summary>
        /// Raised from the setters with the property name as written in the code, for example
        /// "Email" after Email changes.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Copies the delegate to a local before testing it, so a handler removed on another
            // thread between the test and the call cannot leave a null to invoke.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // The sender is this object; listeners read the new value back from the named
                // property.
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// ProductKeyService
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ProductKeyService", Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    internal sealed class ProductKeyService : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// ProductKeyService: the same extension data slot as in SO_UserDetails, also kept out of
        /// Serializable formatting.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccessKeyField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConfigurationField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EncryptionKeyField;
        
        /// <summary>
        /// ExpirationDt is a DateTime here, while ProductKeyStatus carries its ExpirationDt as a
        /// string; a missing value leaves DateTime.MinValue.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ExpirationDtField;
        
        /// <summary>
        /// A nullable int, so an absent lot stays null instead of becoming 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> LotIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PartNumberField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProcessTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductKeyField;
        
        /// <summary>
        /// A plain int, so it reads as 0 when the message leaves it out.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SerialNumberField;
        
        /// <summary>
        /// A nullable double, so a missing subscription length stays null rather than 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> SubLengthInMonthsField;
        
        /// <summary>
        /// UserName with a capital N; because the property name is the wire name, this differs from
        /// SO_UserDetails.Username.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string AccessKey {
            get {
                return this.AccessKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.AccessKeyField, value) != true)) {
                    this.AccessKeyField = value;
                    this.RaisePropertyChanged("AccessKey");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Configuration {
            get {
                return this.ConfigurationField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigurationField, value) != true)) {
                    this.ConfigurationField = value;
                    this.RaisePropertyChanged("Configuration");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string EncryptionKey {
            get {
                return this.EncryptionKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.EncryptionKeyField, value) != true)) {
                    this.EncryptionKeyField = value;
                    this.RaisePropertyChanged("EncryptionKey");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime ExpirationDt {
            get {
                return this.ExpirationDtField;
            }
            set {
                // DateTime.Equals compares ticks only, so assigning the same instant with a
                // different Kind raises no event.
                if ((this.ExpirationDtField.Equals(value) != true)) {
                    this.ExpirationDtField = value;
                    this.RaisePropertyChanged("ExpirationDt");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<int> LotId {
            get {
                return this.LotIdField;
            }
            set {
                // Nullable Equals: null over null counts as equal and raises nothing, while 5 over
                // null or null over 5 raises PropertyChanged.
                if ((this.LotIdField.Equals(value) != true)) {
                    this.LotIdField = value;
                    this.RaisePropertyChanged("LotId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string PartNumber {
            get {
                return this.PartNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PartNumberField, value) != true)) {
                    this.PartNumberField = value;
                    this.RaisePropertyChanged("PartNumber");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string ProcessType {
            get {
                return this.ProcessTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProcessTypeField, value) != true)) {
                    this.ProcessTypeField = value;
                    this.RaisePropertyChanged("ProcessType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string ProductKey {
            get {
                return this.ProductKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductKeyField, value) != true)) {
                    this.ProductKeyField = value;
                    this.RaisePropertyChanged("ProductKey");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int SerialNumber {
            get {
                return this.SerialNumberField;
            }
            set {
                if ((this.SerialNumberField.Equals(value) != true)) {
                    this.SerialNumberField = value;
                    this.RaisePropertyChanged("SerialNumber");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<double> SubLengthInMonths {
            get {
                return this.SubLengthInMonthsField;
            }
            set {
                // Nullable<double>.Equals uses Double.Equals, which treats NaN as equal to NaN, so
                // writing NaN over NaN raises nothing even though NaN == NaN is false.
                if ((this.SubLengthInMonthsField.Equals(value) != true)) {
                    this.SubLengthInMonthsField = value;
                    this.RaisePropertyChanged("SubLengthInMonths");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// ProductKeyStatus
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ProductKeyStatus", Namespace="http://schemas.datacontract.org/2004/07/URS.Models")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    internal sealed class ProductKeyStatus : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// ProductKeyStatus: the service's answer about one product key; its extension data slot
        /// works as in the two classes above.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceDetailField;
        
        /// <summary>
        /// ExpirationDt and RegistrationDt are plain strings here, and this class never parses
        /// them.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpirationDtField;
        
        /// <summary>
        /// A bool, false when the message leaves it out.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSubscriptionField;
        
        /// <summary>
        /// The text that the conversion operator below tries to read as an ActivationStatus name.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyStatusField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PartNameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PartNumberField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductKeyField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RegistrationDtField;
        
        /// <summary>
        /// The conversion operator tests Result first: 0 or less means NotValid whatever KeyStatus
        /// says, and an absent Result reads as 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ResultField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SerialNumberField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> SubLengthInMonthsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ToolIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string DeviceDetail {
            get {
                return this.DeviceDetailField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceDetailField, value) != true)) {
                    this.DeviceDetailField = value;
                    this.RaisePropertyChanged("DeviceDetail");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string ExpirationDt {
            get {
                return this.ExpirationDtField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpirationDtField, value) != true)) {
                    this.ExpirationDtField = value;
                    this.RaisePropertyChanged("ExpirationDt");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsSubscription {
            get {
                return this.IsSubscriptionField;
            }
            set {
                // bool Equals: writing false to a fresh object raises nothing, since false is the
                // starting value.
                if ((this.IsSubscriptionField.Equals(value) != true)) {
                    this.IsSubscriptionField = value;
                    this.RaisePropertyChanged("IsSubscription");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string KeyStatus {
            get {
                return this.KeyStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyStatusField, value) != true)) {
                    this.KeyStatusField = value;
                    this.RaisePropertyChanged("KeyStatus");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string PartName {
            get {
                return this.PartNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PartNameField, value) != true)) {
                    this.PartNameField = value;
                    this.RaisePropertyChanged("PartName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string PartNumber {
            get {
                return this.PartNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PartNumberField, value) != true)) {
                    this.PartNumberField = value;
                    this.RaisePropertyChanged("PartNumber");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string ProductKey {
            get {
                return this.ProductKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductKeyField, value) != true)) {
                    this.ProductKeyField = value;
                    this.RaisePropertyChanged("ProductKey");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string RegistrationDt {
            get {
                return this.RegistrationDtField;
            }
            set {
                if ((object.ReferenceEquals(this.RegistrationDtField, value) != true)) {
                    this.RegistrationDtField = value;
                    this.RaisePropertyChanged("RegistrationDt");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int Result {
            get {
                return this.ResultField;
            }
            set {
                // The conversion operator reads Result and KeyStatus afresh on each use, so a
                // change made here shows up in the next conversion.
                if ((this.ResultField.Equals(value) != true)) {
                    this.ResultField = value;
                    this.RaisePropertyChanged("Result");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int SerialNumber {
            get {
                return this.SerialNumberField;
            }
            set {
                if ((this.SerialNumberField.Equals(value) != true)) {
                    this.SerialNumberField = value;
                    this.RaisePropertyChanged("SerialNumber");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<double> SubLengthInMonths {
            get {
                return this.SubLengthInMonthsField;
            }
            set {
                if ((this.SubLengthInMonthsField.Equals(value) != true)) {
                    this.SubLengthInMonthsField = value;
                    this.RaisePropertyChanged("SubLengthInMonths");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string ToolId {
            get {
                return this.ToolIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ToolIdField, value) != true)) {
                    this.ToolIdField = value;
                    this.RaisePropertyChanged("ToolId");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// The activation status this answer means: null stays null, a refused key (Result 0 or less) is NotValid,
        /// otherwise the status its KeyStatus names, Valid where it names none.
        /// </summary>
        public static implicit operator ActivationStatus?(ProductKeyStatus status) {
            // This class has no == overload, so the test is by reference, and only a null object
            // converts to a null status.
            if ((status == null)) {
                return null;
            }
            // A refused key, for example Result -1 or 0, becomes NotValid without KeyStatus being
            // read.
            if ((status.Result <= 0)) {
                return ActivationStatus.NotValid;
            }
            // Receives the parsed value; it is ignored when parsing fails.
            ActivationStatus activationStatus;
            // Parsing ignores case, so "valid" and "VALID" both give Valid. A null, empty or
            // unknown KeyStatus makes TryParse fail, and the default Valid is returned. A numeric
            // string parses to that number even when no named member has it, so "7" yields
            // (ActivationStatus)7.
            return Enum.TryParse(status.KeyStatus, true, out activationStatus) ? activationStatus : ActivationStatus.Valid;
        }
    }
}
