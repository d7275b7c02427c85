/*
 * Holds per-product configuration values that XmlSerializer reads and writes under a root element
 * named Fields. The other settings classes here use the same root name, so the root alone does not
 * tell the documents apart. Product wraps one instance and passes many of these values through as
 * read-only properties, such as ApplicationId as its Id, ProductName as its Name, and the message
 * overrides. Each property is a plain get/set over its private field, with no checks or defaults
 * beyond the field's own.
 */
namespace Dorvodor.Registration.Api.Model.Serializable
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents the application configuration settings where values are set at installation
    /// time; such settings should not be unique from one installation to another.
    /// </summary>
    [Serializable]
    [XmlRoot("Fields")]
    public class FieldsAppConfig
    {
        /// <summary>
        /// XmlSerializer reads and writes the public properties below, not these fields; the field
        /// names matter only to the runtime serializer that the Serializable attribute enables.
        /// </summary>
        private int applicationId;
        private string productName;
        private string customerServicePhoneList;
        private string registrationTerms;
        private string customerServiceEmail;
        private string customerServiceFax;
        private string invalidRegistrationMessage;
        private string backColor;
        private string splashLogoBackColor;
        private string splashFlasherColors;
        private bool closeOnDecommission;
        private bool backupPreviousInstall;
        private string availableCultures;
        private string invalidLoginAttemptMessageOverride;
        private int _connectedClockErrorLimitMinutes;
        private int _startupClockSetbackHoursLimit;
        private int _runtimeClockSetbackHoursLimit;
        private int _warningPeriodLengthDays;
        private int _nagPeriodLengthDays;
        private string endpointOverride;
        private string activationCodeWarningMessageOverride;
        private string subscriptionWarningMessageOverride;
        private string _subscriptionEndedMessageOverride;
        private uint activationCodeRecheckPeriodLengthDays;

        /// <summary>
        /// ApplicationId has no XmlElement attribute, so its XML element is named ApplicationId,
        /// while the attributed properties use camelCase names; renaming a property that has no
        /// attribute changes its element name, and existing files would then leave it at 0.
        /// </summary>
        public int ApplicationId { get { return applicationId; } set { applicationId = value; } }
        /// <summary>
        /// Product.AvailableCultures splits this on commas, so "en-US,fr-FR" becomes a two-item
        /// list; if the element is absent, the string stays null and that getter throws when it
        /// calls Split.
        /// </summary>
        [XmlElement("availableCultures")]
        public string AvailableCultures { get { return availableCultures; } set { availableCultures = value; } }
        [XmlElement("customerServicePhoneList")]
        public string CustomerServicePhoneList { get { return customerServicePhoneList; } set { customerServicePhoneList = value; } }
        [XmlElement("registrationTerms")]
        public string RegistrationTerms { get { return registrationTerms; } set { registrationTerms = value; } }
        [XmlElement("customerServiceEmail")]
        public string CustomerServiceEmail { get { return customerServiceEmail; } set { customerServiceEmail = value; } }
        [XmlElement("customerServiceFax")]
        public string CustomerServiceFax { get { return customerServiceFax; } set { customerServiceFax = value; } }
        [XmlElement("invalidRegistrationMessage")]
        public string InvalidRegistrationMessage { get { return invalidRegistrationMessage; } set { invalidRegistrationMessage = value; } }
        [XmlElement("backColor")]
        public string BackColor { get { return backColor; } set { backColor = value; } }
        public string SplashLogoBackColor { get { return splashLogoBackColor; } set { splashLogoBackColor = value; } }
        /// <summary>
        /// Product.SplashFlasherColors splits this on commas in the same way, so the same null rule
        /// applies.
        /// </summary>
        public string SplashFlasherColors { get { return splashFlasherColors; } set { splashFlasherColors = value; } }
        [XmlElement("closeOnDecommission")]
        public bool CloseOnDecommission { get { return closeOnDecommission; } set { closeOnDecommission = value; } }
        [XmlElement("productName")]
        public string ProductName { get { return productName; } set { productName = value; } }
        [XmlElement("backupPreviousInstall")]
        public bool BackupPreviousInstall { get { return backupPreviousInstall; } set { backupPreviousInstall = value; } }
        /// <summary>
        /// These five limits and period lengths are not range-checked here; an element missing from
        /// the XML leaves its value at 0.
        /// </summary>
        [XmlElement("connectedClockErrorLimitMinutes")]
        public int ConnectedClockErrorLimitMinutes { get { return _connectedClockErrorLimitMinutes; } set { _connectedClockErrorLimitMinutes = value; } }
        [XmlElement("startupClockSetbackHoursLimit")]
        public int StartupClockSetbackHoursLimit { get { return _startupClockSetbackHoursLimit; } set { _startupClockSetbackHoursLimit = value; } }
        [XmlElement("runtimeClockSetbackHoursLimit")]
        public int RuntimeClockSetbackHoursLimit { get { return _runtimeClockSetbackHoursLimit; } set { _runtimeClockSetbackHoursLimit = value; } }
        [XmlElement("warningPeriodLengthDays")]
        public int WarningPeriodLengthDays { get { return _warningPeriodLengthDays; } set { _warningPeriodLengthDays = value; } }
        [XmlElement("nagPeriodLengthDays")]
        public int NagPeriodLengthDays { get { return _nagPeriodLengthDays; } set { _nagPeriodLengthDays = value; } }
        /// <summary>
        /// From here down, no property carries an XmlElement attribute, so each element takes the
        /// PascalCase property name.
        /// </summary>
        public string EndpointOverride { get { return endpointOverride; } set { endpointOverride = value; } }
        public string ActivationCodeWarningMessageOverride { get { return activationCodeWarningMessageOverride; } set { activationCodeWarningMessageOverride = value; } }
        public string SubscriptionWarningMessageOverride { get { return subscriptionWarningMessageOverride; } set { subscriptionWarningMessageOverride = value; } }
        public string SubscriptionEndedMessageOverride { get { return _subscriptionEndedMessageOverride; } set { _subscriptionEndedMessageOverride = value; } }
        /// <summary>
        /// Because this is a uint it cannot hold a negative value; a negative number in the XML
        /// makes XmlSerializer fail while reading the document.
        /// </summary>
        public uint ActivationCodeRecheckPeriodLengthDays { get { return activationCodeRecheckPeriodLengthDays; } set { activationCodeRecheckPeriodLengthDays = value; } }
        public string InvalidLoginAttemptMessageOverride { get { return invalidLoginAttemptMessageOverride; } set { invalidLoginAttemptMessageOverride = value; } }
    }
}
