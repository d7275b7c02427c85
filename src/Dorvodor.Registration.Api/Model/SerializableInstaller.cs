namespace Dorvodor.Registration.Api.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a simple serializable version of the Installer object.
    /// </summary>
    [Serializable]
    public class SerializableInstaller
    {
        /// <summary>
        /// With no XmlRoot, XmlSerializer uses &lt;SerializableInstaller&gt; as the root, and
        /// element names equal the property names. Version is held as text and is not parsed, so
        /// comparing versions requires parsing it first. MiscData stays null unless assigned.
        /// </summary>
        private string name;
        private string version;
        private string downloadLocation;
        private string fileName;
        private bool isUpgrade;
        private SerializableDictionary<string, List<string>> miscData;

        /// <summary>
        /// Gets or sets the name of the update being offered.  
        /// </summary>
        public string Name { get { return name; } set { name = value; } }

        /// <summary>
        /// Gets or sets the version of the update being offered.
        /// </summary>
        public string Version { get { return version; } set { version = value; } }

        /// <summary>
        /// Gets or sets the downloadable location where the installer can be downloaded.
        /// </summary>
        public string DownloadLocation { get { return downloadLocation; } set { downloadLocation = value; } }

        /// <summary>
        /// Gets or sets the downloadable file name with extension.
        /// </summary>
        public string FileName { get { return fileName; } set { fileName = value; } }

        /// <summary>
        /// Gets or sets whether the installation is considered a major upgrade.
        /// </summary>
        public bool IsUpgrade { get { return isUpgrade; } set { isUpgrade = value; } }

        /// <summary>
        /// Provides the miscellaneous data of this install object.
        /// </summary>
        public SerializableDictionary<string, List<string>> MiscData { get { return miscData; } set { miscData = value; } }
    }
}
