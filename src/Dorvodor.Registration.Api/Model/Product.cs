namespace Dorvodor.Registration.Api.Model
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Dorvodor.Registration.Api.Model.Serializable;
    using Dorvodor.Registration.Api.DorvodorRegistrationService;

    /// <summary>
    /// Provides helper keys as used in the installer.
    /// </summary>
    public static class MiscDataKey
    {
        /// <summary>
        /// These strings are the keys inside Installer.MiscData and are written to JSON with it, so
        /// changing one stops existing data from matching.
        /// </summary>
        public static string CommandLine { get; } = "CommandLine";
        public static string DownloadPath { get; } = "DownloadPath";
        public static string LaunchPaths { get; } = "LaunchPaths";
        public static string MarketingPage { get; } = "MarketingPage";
        public static string Message { get; } = "Message";
        public static string ComputerIdRegistry { get; } = "ComputerIdRegistry";
        public static string InstallationPath { get; } = "InstallationPath";
        public static string InstallShieldLink { get; } = "InstallShieldLink";
        public static string InstallShieldPath { get; } = "InstallShieldPath";
        public static string InstallShieldUninstallLink { get; } = "InstallShieldUninstallLink";
        public static string InstallShieldUninstallPath { get; } = "InstallShieldUninstallPath";
        public static string PatchLink { get; } = "PatchLink";
        public static string PatchVersion { get; } = "PatchVersion";
        public static string RegistryKey { get; } = "RegistryKey";
        public static string RegistryName { get; } = "RegistryName";
        public static string InstallGuid { get; } = "InstallGuid";
    }

    /// <summary>
    /// A simple structure holding an upgrade location of installation and options provided for the
    /// offered upgrade.
    /// </summary>
    public class Installer
    {
        private Uri sourceLocation;
        private string message;
        private string installationPath;
        private bool isUpdate;

        private Dictionary<string, List<string>> miscData = new Dictionary<string, List<string>>();

        private Version version;

        private int downloadPath;
        private object error;
        private long downloadSize;
        private long bytesDownloaded;

        /// <summary>
        /// Gets the name of the update being offered.  
        /// </summary>
        [JsonProperty]
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the location where the update can be downloaded from.
        /// </summary>
        [JsonProperty]
        public Uri SourceLocation { get; private set; }

        /// <summary>
        /// Gets or sets the value indicating this update is considered an upgrade.
        /// </summary>
        public bool IsUpgrade { get; set; }

        /// <summary>
        /// Provides the miscellaneous data of this install object.
        /// </summary>
        public Uri MarketingPage { get { return miscData.ContainsKey(MiscDataKey.MarketingPage) ? new Uri(miscData[MiscDataKey.MarketingPage][0]) : null; } }
        /// <summary>
        /// A list stored under a key that is read as a single value must hold at least one item;
        /// the getters take element 0 whenever the key exists.
        /// </summary>
        [JsonProperty]
        public Dictionary<string, List<string>> MiscData { get { return miscData; } internal set { miscData = value; } }
        /// <summary>
        /// An absent key gives null; a present key gives its first item.
        /// </summary>
        public string CommandLine { get { return miscData.ContainsKey(MiscDataKey.CommandLine) ? miscData[MiscDataKey.CommandLine][0] : null; } }
        public string Message { get { return miscData.ContainsKey(MiscDataKey.Message) ? miscData[MiscDataKey.Message][0] : null; } }
        /// <summary>
        /// Returns the stored list itself, so changes to it change MiscData; the setter stores the
        /// given list as it is, null included.
        /// </summary>
        public List<string> LaunchPaths { get { return miscData.ContainsKey(MiscDataKey.LaunchPaths) ? miscData[MiscDataKey.LaunchPaths] : null; } internal set { miscData[MiscDataKey.LaunchPaths] = value; } }
        public string InstallShieldLink { get { return miscData.ContainsKey(MiscDataKey.InstallShieldLink) ? miscData[MiscDataKey.InstallShieldLink][0] : null; } }

        public string InstallShieldPath
        {
            get { return miscData.ContainsKey(MiscDataKey.InstallShieldPath) ? miscData[MiscDataKey.InstallShieldPath][0] : null; }
            // Replaces whatever was stored with a one-item list.
            internal set { miscData[MiscDataKey.InstallShieldPath] = new List<string> { value }; }
        }

        public string InstallShieldUninstallLink { get { return miscData.ContainsKey(MiscDataKey.InstallShieldUninstallLink) ? miscData[MiscDataKey.InstallShieldUninstallLink][0] : null; } }

        public string InstallShieldUninstallPath
        {
            get { return miscData.ContainsKey(MiscDataKey.InstallShieldUninstallPath) ? miscData[MiscDataKey.InstallShieldUninstallPath][0] : null; }
            internal set { miscData[MiscDataKey.InstallShieldUninstallPath] = new List<string> { value };
            }
        }

        /// <summary>
        /// Gets or sets the version being installed.
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// Gets or sets a filesystem (should be temporary) path used to store the downloaded content.
        /// </summary>
        public string DownloadPath { get; set; }

        /// <summary>
        /// Gets the type of upgrade this installer holds.
        /// </summary>
        public Location Location { get { return miscData.ContainsKey(MiscDataKey.InstallShieldLink) ? Location.Server : Location.Component; } }

        /// <summary>
        /// If anything went wrong, this holds an exception object, otherwise it is null.
        /// </summary>
        public object Error { get; set; }

        /// <summary>
        /// Gets or sets the total size to be downloaded (this is updated when the web request
        /// is processed).
        /// </summary>
        public long DownloadSize { get; set; }

        /// <summary>
        /// Gets or sets how many bytes have been downloaded.
        /// </summary>
        public long BytesDownloaded { get; set; }

        /// <summary>
        /// Gets the just the name of the file being installed.
        /// </summary>
        [JsonProperty]
        public string FileName { get; private set; }

        /// <summary>
        /// Gets or sets why this installer is offered, an <see cref="Api.UpdateReason"/> value.
        /// </summary>
        public int UpdateReason { get; set; }

        /// <summary>
        /// Gets whether the update checking app found this installer on its server.
        /// </summary>
        public bool AvailableOnMyServer { get; internal set; }
    }

    public class Country
    {
        private string code;
        private string name;

        public string Code { get; private set; }
        public string Name { get; private set; }
    }

    public class Product
    {
        private FieldsAppConfig appConfig;
        private FieldsSettings serializeCopy;
        private SortedList<string, string> availableLanguages;

        /// <summary>
        /// Each X is one code character and dashes split sections. The lengths include the dashes:
        /// 23 here, 29 for keys, 35 for activation codes.
        /// </summary>
        const string ToolIdFormat = "XXXXX-XXXXX-XXXXX-XXXXX";
        const string ProductKeyFormat = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
        const string ActivationCodeFormat = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";

        public Product(FieldsAppConfig appConfig, FieldsSettings settings)
        {
            this.appConfig = appConfig;
            serializeCopy = settings;
            // settings must not be null; every value below is read from it.
            Key = settings.ProductKey;
            ActivationCode = settings.ActivationCode;
            SerialNumber = settings.ProductSerialNumber;
            Expired = settings.Expired;
            // Zero ticks give DateTime.MinValue, not a missing value.
            SubscriptionEndDate = new DateTime(settings.SubscriptionEndDateTicks);
            Subscription = settings.Subscription;
            Language = settings.Language;
        }

        public static int ActivationCodeLength { get; } = ActivationCodeFormat.Length;
        public static int KeyLength { get; } = ProductKeyFormat.Length;

        internal FieldsAppConfig AppConfig { get { return appConfig; } }
        internal FieldsSettings Settings { get { return serializeCopy; } }

        /// <summary>
        /// The tool id the registration host gave this machine on connect.
        /// </summary>
        internal string ToolId { get; set; }
        public string ToolIdFormatted { get { return Format(ToolId, ToolIdFormat); } }
        public string ProductKeyFormatted { get { return Format(Key, ProductKeyFormat); } }

        public string Key { get; set; }
        public string ActivationCode { get; internal set; }
        /// <summary>
        /// appConfig is not touched in the constructor, so a null appConfig only fails when a
        /// member backed by it is read.
        /// </summary>
        public int Id { get { return appConfig.ApplicationId; } }
        public int SerialNumber { get; set; }
        public Version Version { get; internal set; }
        public bool Expired { get; internal set; }
        public DateTime SubscriptionEndDate { get; internal set; }
        /// <summary>
        /// The stored ticks are read as local time against DateTime.Now. Zero ticks make this
        /// always true; from one hour to one day after a check, both this and
        /// RecentlyCheckedForUpdates are false.
        /// </summary>
        public bool TimeToCheckForUpdates { get { return DateTime.Now > new DateTime(serializeCopy.LastUpdateCheckTicks).AddDays(1); } }
        public bool RecentlyCheckedForUpdates { get { return DateTime.Now < new DateTime(serializeCopy.LastUpdateCheckTicks).AddHours(1); } }
        public string Name { get { return appConfig.ProductName; } }
        public string CustomerServicePhoneNumber { get { return appConfig.CustomerServicePhoneList; } }
        public bool BackupPreviousInstall { get { return appConfig.BackupPreviousInstall; } }
        public bool Subscription { get; internal set; }
        public string ActivationCodeWarningMessageOverride { get { return appConfig.ActivationCodeWarningMessageOverride; } }
        public string SubscriptionWarningMessageOverride { get { return appConfig.SubscriptionWarningMessageOverride; } }
        public string SubscriptionEndedMessageOverride { get { return appConfig.SubscriptionEndedMessageOverride; } }
        public DateTime ActivationCodeExpirationDate { get { return new DateTime(serializeCopy.ActivationCodeRecheckDateTicks); } }
        public string InvalidLoginAttemptMessageOverride { get { return appConfig.InvalidLoginAttemptMessageOverride; } }
        public string BackColor { get { return appConfig.BackColor; } }
        /// <summary>
        /// Split anew on every access with no trimming: "en, fr" gives "en" and " fr". A null
        /// AvailableCultures throws.
        /// </summary>
        public List<string> AvailableCultures { get { return appConfig.AvailableCultures.Split(',').ToList(); } }
        public string Language { get; set; }
        public string CustomerServiceEmail { get { return appConfig.CustomerServiceEmail; } }
        public string CustomerServiceFax { get { return appConfig.CustomerServiceFax; } }
        public string SplashLogoBackgroundColor { get { return appConfig.SplashLogoBackColor; } }
        /// <summary>
        /// Follows the same splitting rule as AvailableCultures.
        /// </summary>
        public List<string> SplashFlasherColors { get { return appConfig.SplashFlasherColors.Split(',').ToList(); } }
        public bool CloseOnDecommission { get { return appConfig.CloseOnDecommission; } }

        /// <summary>
        /// A null code gives null. For the format "XXXXX-XXXXX" the section lengths are [5, 5];
        /// CodeEntryHelper's sections are then joined with dashes.
        /// </summary>
        static string Format(string code, string format)
        {
            if (code == null) return null;
            var sectionLengths = format.Split('-').Select(section => section.Length).ToArray();
            return string.Join("-", new CodeEntryHelper(sectionLengths, code).CodeSections);
        }
    }
}
