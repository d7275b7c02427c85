using Dorvodor.Registration.Api.Model.Serializable;
using RegistrationHost;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Xunit;

// RegistrationAccess and SoftwareUpdateAccess keep static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorvodor.Registration.Api.Tests
{
    static class TestSupport
    {
        /// <summary>
        /// A new id per test keeps each test's cache folder apart; the plain increment is enough
        /// because tests run one at a time.
        /// </summary>
        static int _nextAppId = 5000;

        /// <summary>
        /// The cache folders of the tests go under a temporary folder, not the user's application data.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryApplicationData()
        {
            // Runs before any test. On Unix, .NET resolves ApplicationData from XDG_CONFIG_HOME,
            // so CacheFolder lands in this temporary folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("dorvodor-tests").FullName);
        }

        internal static string CacheFolder(int appId)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dorvodor", appId.ToString());
        }

        /// <summary>
        /// Writes the files an application's installer leaves in the cache folder of a new app id, and initializes for it.
        /// </summary>
        internal static int InitializeNewApp(string version = "1.0.0")
        {
            var appId = _nextAppId++;
            Directory.CreateDirectory(CacheFolder(appId));
            // TamperDataTests rely on these limits: five minutes of drift while connected, two
            // hours of setback at startup.
            Write(appId, "AppConfig.xml", new FieldsAppConfig { ApplicationId = appId, ProductName = "SampleProduct", ConnectedClockErrorLimitMinutes = 5, StartupClockSetbackHoursLimit = 2 });
            Write(appId, "MasterConfig.xml", new FieldsMasterConfig { RegistrationService = "https://www.example.com/register", CreateAccount = "https://www.example.com/create", RecoverUsername = "https://www.example.com/username", RecoverPassword = "https://www.example.com/password" });
            // The configuration files must exist before Initialize reads the cache folder.
            RegistrationAccess.Initialize(appId, Version.Parse(version));
            return appId;
        }

        internal static void Write<T>(int appId, string fileName, T fields)
        {
            // File.Create replaces an existing file, so a later write overwrites the earlier one.
            using (var stream = File.Create(Path.Combine(CacheFolder(appId), fileName)))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, fields);
            }
        }

        internal static T Read<T>(int appId, string fileName)
        {
            using (var stream = File.OpenRead(Path.Combine(CacheFolder(appId), fileName)))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Starts the stand-in host inside the test, offering the installers of the folder on a free port.
        /// </summary>
        internal static Host StartHost(string installersFolder = null)
        {
            // Port 0 lets the system choose a free port; the probe is stopped so the host can bind
            // to it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Without a folder the host gets an empty one, offering no installers.
            return new Host(installersFolder ?? Directory.CreateTempSubdirectory().FullName, port);
        }
    }
}
