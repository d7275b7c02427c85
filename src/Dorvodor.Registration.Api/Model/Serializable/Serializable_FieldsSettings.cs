/*
 * Holds the per-installation state that Product is built from. Product's constructor copies the
 * key, activation code, serial number, expiry flag, subscription flag, language and subscription
 * end date once. It also keeps this object and reads LastUpdateCheckTicks and
 * ActivationCodeRecheckDateTicks again on every access. As a result, changes to those two fields
 * show in Product at once, while the copied values change only in a newly built Product. Dates are
 * kept as DateTime tick counts, in 100-nanosecond units.
 */
namespace Dorvodor.Registration.Api.Model.Serializable
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents settings for a complete product installation including software components where values
    /// are once set at installation time; these settings may be unique on multiple installations.
    /// </summary>
    [Serializable]
    [XmlRoot("Fields")]
    public class FieldsSettings
    {
        private int majorVersion;
        private int minorVersion;
        private int buildVersion;
        private int revisionVersion;
        private string language;
        private string activationCode;
        private string productKey;
        private long shutdownTimeCheckTicks;
        private long lastUpdateCheckTicks;
        private bool expired;
        private long subscriptionEndDateTicks;
        private long nagDateTicks;
        private int doNotShowUpgradeMajorVersion;
        private bool remindUpgradeLater;
        private int productSerialNumber;
        private bool reportedInstall;
        private bool subscription;
        private int gracePeriod;
        private long activationCodeRecheckDateTicks;

        [XmlElement("majorVersion")]
        public int MajorVersion { get { return majorVersion; } set { majorVersion = value; } }

        [XmlElement("minorVersion")]
        public int MinorVersion { get { return minorVersion; } set { minorVersion = value; } }

        [XmlElement("buildVersion")]
        public int BuildVersion { get { return buildVersion; } set { buildVersion = value; } }

        [XmlElement("revisionVersion")]
        public int RevisionVersion { get { return revisionVersion; } set { revisionVersion = value; } }

        [XmlElement("language")]
        public string Language { get { return language; } set { language = value; } }

        [XmlElement("activationCode")]
        public string ActivationCode { get { return activationCode; } set { activationCode = value; } }

        [XmlElement("productKey")]
        public string ProductKey { get { return productKey; } set { productKey = value; } }

        [XmlElement("shutdownTimeCheckTicks")]
        public long ShutdownTimeCheckTicks { get { return shutdownTimeCheckTicks; } set { shutdownTimeCheckTicks = value; } }

        /// <summary>
        /// Product compares this value with DateTime.Now: TimeToCheckForUpdates is true once more
        /// than a day has passed, and RecentlyCheckedForUpdates is true while less than an hour has
        /// passed. At the default of 0 the stamp is DateTime.MinValue, so the first is true and the
        /// second false.
        /// </summary>
        [XmlElement("lastUpdateCheckTicks")]
        public long LastUpdateCheckTicks { get { return lastUpdateCheckTicks; } set { lastUpdateCheckTicks = value; } }

        [XmlElement("expired")]
        public bool Expired { get { return expired; } set { expired = value; } }
        /// <summary>
        /// Product turns this into SubscriptionEndDate with new DateTime(ticks), which throws on a
        /// negative value; this property has no XmlElement attribute, so its element is named
        /// SubscriptionEndDateTicks.
        /// </summary>
        public long SubscriptionEndDateTicks { get { return subscriptionEndDateTicks; } set { subscriptionEndDateTicks = value; } }
        [XmlElement("nagDateTicks")]
        public long NagDateTicks { get { return nagDateTicks; } set { nagDateTicks = value; } }
        [XmlElement("doNotShowUpgradeMajorVersion")]
        public int DoNotShowUpgradeMajorVersion { get { return doNotShowUpgradeMajorVersion; } set { doNotShowUpgradeMajorVersion = value; } }
        [XmlElement("remindUpgradeLater")]
        public bool RemindUpgradeLater { get { return remindUpgradeLater; } set { remindUpgradeLater = value; } }
        [XmlElement("productSerialNumber")]
        public int ProductSerialNumber { get { return productSerialNumber; } set { productSerialNumber = value; } }
        public bool ReportedInstall { get { return reportedInstall; } set { reportedInstall = value; } }
        public bool Subscription { get { return subscription; } set { subscription = value; } }
        public int GracePeriod { get { return gracePeriod; } set { gracePeriod = value; } }
        /// <summary>
        /// Read by Product.ActivationCodeExpirationDate on each access; one day is 864,000,000,000
        /// ticks.
        /// </summary>
        public long ActivationCodeRecheckDateTicks { get { return activationCodeRecheckDateTicks; } set { activationCodeRecheckDateTicks = value; } }
    }
}
