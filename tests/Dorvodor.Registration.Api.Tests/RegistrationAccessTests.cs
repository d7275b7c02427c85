/*
 * Drives the static RegistrationAccess class against the registration pipes. Most tests first set
 * up a fresh app through TestSupport, and those that need replies start the host for the length of
 * a using block. The host refuses every licence request, so these tests expect refusals to come
 * back as false, Fail, NotValid or null, and the completion events to fire anyway. Other tests
 * check values read from the cache folder, values the host computes, and what happens when no host
 * answers.
 */
using Dorvodor.Registration.Api.Model.Serializable;
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Dorvodor.Registration.Api.Tests
{
    public class RegistrationAccessTests
    {
        /// <summary>
        /// 29 characters: five groups of five joined by dashes, the same length as the
        /// ProductKeyLength asserted after initializing.
        /// </summary>
        const string ProductKey = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY";

        [Fact]
        public void InitializeReadsTheProductAndTheUrisFromTheCacheFolder()
        {
            var appId = TestSupport.InitializeNewApp("1.2.3");

            // AppDataPath is the app's cache folder prepared by TestSupport, where FieldsFile
            // reads and writes its XML files.
            Assert.Equal(TestSupport.CacheFolder(appId), RegistrationAccess.AppDataPath);
            Assert.Equal("SampleProduct", RegistrationAccess.Product.Name);
            Assert.Equal(appId, RegistrationAccess.Product.Id);
            Assert.Equal(new Version(1, 2, 3), RegistrationAccess.Product.Version);
            Assert.Equal(29, RegistrationAccess.ProductKeyLength);
            Assert.Equal(new Uri("https://www.example.com/register"), RegistrationAccess.RegistrationWebsite);
            Assert.Equal(new Uri("https://www.example.com/username"), RegistrationAccess.RecoverUsername);
            Assert.Equal(new Uri("https://www.example.com/password"), RegistrationAccess.RecoverPassword);
            Assert.Equal(new Uri("https://www.example.com/create"), RegistrationAccess.CreateAccount);
            // Initializing only reads files; IsConnected stays false until a host is reached.
            Assert.False(RegistrationAccess.IsConnected);
        }

        [Fact]
        public void InitializeWithoutTheInstallersFilesUsesDefaults()
        {
            // No files are prepared for id 4999, so the id comes from the argument while the
            // product name and the URIs stay null.
            RegistrationAccess.Initialize(4999, new Version(1, 0));

            Assert.Equal(4999, RegistrationAccess.Product.Id);
            Assert.Null(RegistrationAccess.Product.Name);
            Assert.Null(RegistrationAccess.RegistrationWebsite);
        }

        [Fact]
        public void ConfirmRegistrationValidConnectsAndSavesTheServerTime()
        {
            var appId = TestSupport.InitializeNewApp();
            var connectedEvents = 0;
            RegistrationAccess.ConnectedCompleted += (sender, e) => connectedEvents++;
            var before = DateTime.UtcNow;

            using (TestSupport.StartHost())
            {
                // The licence check is refused, so the result is false. The connection made during
                // the call still counts after the host stops.
                Assert.False(RegistrationAccess.ConfirmRegistrationValid());
            }

            Assert.True(RegistrationAccess.IsConnected);
            Assert.Equal(1, connectedEvents);
            // The tool id is expected as four dash-joined groups of five uppercase hex digits.
            Assert.Matches("^[0-9A-F]{5}(-[0-9A-F]{5}){3}$", RegistrationAccess.ToolId);
            // The ServerTime from the Connect reply is saved to TamperData.xml and kept in
            // TamperData.Instance. The host sets it during the call, so it must fall between
            // before and now.
            var saved = TestSupport.Read<FieldsTamperData>(appId, "TamperData.xml");
            Assert.InRange(saved.ServerTime, before, DateTime.UtcNow);
            Assert.Equal(saved.ServerTime, TamperData.Instance.ServerTime);
        }

        [Fact]
        public void ConfirmRegistrationValidThrowsWhenNoHostAnswers()
        {
            TestSupport.InitializeNewApp();

            // Without a host the pipe gets no reply, and the call throws a plain Exception whose
            // message says it was unable to connect. IsConnected stays false.
            var error = Assert.Throws<Exception>(() => RegistrationAccess.ConfirmRegistrationValid());

            Assert.Contains("Unable to connect", error.Message);
            Assert.False(RegistrationAccess.IsConnected);
        }

        [Fact]
        public async Task ConnectAsyncCompletesThroughConnectedCompleted()
        {
            TestSupport.InitializeNewApp();

            using (TestSupport.StartHost())
            {
                // WaitAsync caps the wait at ten seconds, so a missing ConnectedCompleted fails
                // the test instead of hanging it.
                await RegistrationAccess.ConnectAsync().WaitAsync(TimeSpan.FromSeconds(10));
                Assert.True(RegistrationAccess.IsConnected);

                // Cleanup drops the connection, and a later synchronous Connect to the same host
                // restores it.
                RegistrationAccess.Cleanup();
                Assert.False(RegistrationAccess.IsConnected);
                RegistrationAccess.Connect();
                Assert.True(RegistrationAccess.IsConnected);
            }
        }

        [Fact]
        public void RegisterProductKeepsTheHostsRefusalAndRaisesRegisteredCompleted()
        {
            TestSupport.InitializeNewApp();
            var registered = false;
            RegistrationAccess.RegisteredCompleted += (sender, e) => registered = true;

            using (TestSupport.StartHost())
            {
                RegistrationAccess.InitializeRegistration();
                RegistrationAccess.InitializeRegistration();
                RegistrationAccess.Product.Key = ProductKey;
                // The host answers RegisterProduct with the text Fail, which is expected to end as
                // RegistrationResult.Fail while RegisteredCompleted still fires.
                RegistrationAccess.RegisterProduct();
                RegistrationAccess.ResetRegistrationAttemptCount();
            }

            Assert.True(registered);
            Assert.Equal(RegistrationAccess.RegistrationResult.Fail, RegistrationAccess.RegistrationResultProperty);
        }

        [Fact]
        public void TheLicenceIsNotValidWhenTheHostRefusesIt()
        {
            TestSupport.InitializeNewApp();
            ActivationStatusEventArgs validated = null;
            RegistrationAccess.ValidatedCompleted += (sender, e) => validated = e;

            using (TestSupport.StartHost())
            {
                RegistrationAccess.ConfirmRegistrationValid();
                RegistrationAccess.Product.Key = ProductKey;

                // The host answers these licence questions with a single zero byte or a status
                // with Result 0. Each check is expected to come back false, null or 0.
                Assert.False(RegistrationAccess.ValidateToolId(RegistrationAccess.ToolId));
                Assert.False(RegistrationAccess.RegistrationValid);
                Assert.False(RegistrationAccess.ValidateSecurityCode());
                Assert.Null(RegistrationAccess.LicenseActivationStatus);
                Assert.False(RegistrationAccess.IsActivationCodeValid("12345-67890-12345-67890-12345-67890"));
                Assert.False(RegistrationAccess.ValidateActivationCode());
                Assert.False(RegistrationAccess.ValidateActivationCodeAgainstToolId());
                // The status from this call reaches the ValidatedCompleted handler and is checked
                // as NotValid after the host stops.
                RegistrationAccess.ValidateRegistrationAsync();
                RegistrationAccess.RenewActivationCode();
                Assert.Equal(0, RegistrationAccess.AuthenticateUser());
            }

            Assert.Equal(ActivationStatus.NotValid, validated.Status);
            Assert.True(RegistrationAccess.LicenseExpired);
        }

        [Fact]
        public void ReleaseAndDeactivateReportTheHostsRefusal()
        {
            TestSupport.InitializeNewApp();
            var deactivated = false;
            RegistrationAccess.DeactivatedCompleted += (sender, e) => deactivated = true;

            using (TestSupport.StartHost())
            {
                RegistrationAccess.ConfirmRegistrationValid();
                RegistrationAccess.Product.Key = ProductKey;

                // The release is refused and returns false. DeactivateSoftwareLicense returns
                // nothing and reports through DeactivatedCompleted and DeactivationResult.
                Assert.False(RegistrationAccess.ReleaseSoftwareLicense());
                RegistrationAccess.DeactivateSoftwareLicense();
            }

            Assert.True(deactivated);
            Assert.False(RegistrationAccess.DeactivationResult);
        }

        [Fact]
        public void MachineFactsComeFromTheHost()
        {
            TestSupport.InitializeNewApp();

            using (TestSupport.StartHost())
            {
                RegistrationAccess.ConfirmRegistrationValid();
                // The host derives this value from a SHA-256 of the request, so it is nonzero here
                // and a second read gives the same number.
                var challenge = RegistrationAccess.ClientChallengCode;

                Assert.NotEqual(0UL, challenge);
                Assert.Equal(challenge, RegistrationAccess.ClientChallengCode);
                // The host answers from a " hypervisor" flag in /proc/cpuinfo. The test reads that
                // file itself, so it needs a system that has the file.
                Assert.Equal(File.ReadAllText("/proc/cpuinfo").Contains(" hypervisor"), RegistrationAccess.RunningOnVM);
                // Language is a plain round trip: the value set is the value read back.
                RegistrationAccess.Language = "de-DE";
                Assert.Equal("de-DE", RegistrationAccess.Language);
            }
        }
    }
}
