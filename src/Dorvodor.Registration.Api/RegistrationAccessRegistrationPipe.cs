/*
 * Sends named requests from RegistrationAccess to a registration host over a named pipe and
 * decodes the replies. Initialize must run first: it forgets any session, reads the app, settings
 * and master config XML files and builds CurrentProduct, which members such as RegistrationValid
 * and the status queries dereference without a null check. Connect then asks the host for a
 * session, copies its tool id onto the product and records its server time. Every query goes
 * through Call, which opens a fresh pipe per request and returns the raw reply bytes, read as a
 * first-byte flag by QueryBool or as UTF-8 JSON by Query.
 */
using Dorvodor.Core.Pipes;
using Dorvodor.Registration.Api.DorvodorRegistrationService;
using Dorvodor.Registration.Api.Model;
using Dorvodor.Registration.Api.Model.Serializable;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace Dorvodor.Registration.Api
{
    /// <summary>
    /// The calls of <see cref="RegistrationAccess"/> to the registration host, all over the pipe
    /// RegistrationAccess.RegistrationPipe with the member's name as the method.
    /// </summary>
    internal static class RegistrationAccessRegistrationPipe
    {
        const string RegistrationPipeName = "RegistrationAccess.RegistrationPipe";
        const int PipeTimeout = 5000;

        /// <summary>
        /// Shared state set by Initialize and Connect; a null _session means not connected, and
        /// both Initialize and Cleanup put it back to null.
        /// </summary>
        static int _appId;
        static RegistrationSession _session;
        static FieldsMasterConfig _masterConfig;

        /// <summary>
        /// Despite its name BeginInvoke is synchronous: the pipe is created, used and disposed
        /// within the call, so no connection is held between queries.
        /// </summary>
        internal sealed class PipedQueries
        {
            /// <summary>
            /// Runs the query on a pipe to the registration host and returns once it has run.
            /// </summary>
            public void BeginInvoke(Action<ClientPipe> query)
            {
                using (var pipe = new ClientPipe(RegistrationPipeName, PipeTimeout, PipeMessageMode.Stream))
                {
                    query(pipe);
                }
            }
        }

        #region Properties
        public static PipedQueries PipedQueriesBool { get; } = new PipedQueries();

        public static Product CurrentProduct { get; private set; }

        /// <summary>
        /// The product once it holds a product key, else null.
        /// </summary>
        public static Product UserProduct => string.IsNullOrEmpty(CurrentProduct?.Key) ? null : CurrentProduct;

        public static string RegistrationCacheFolder { get; private set; }

        public static TamperData RegistrationTamperData => TamperData.Instance;

        public static bool IsConnected => _session != null;

        public static string PartNumber => _session?.PartNumber;

        public static int ProductKeyLength => Product.KeyLength;

        /// <summary>
        /// The result code of the host's last validation answer.
        /// </summary>
        public static int ValidationResult { get; private set; }

        /// <summary>
        /// Each read of these properties is a separate round trip to the host; LicenseStatus is the
        /// default value when no reply comes.
        /// </summary>
        public static ProductKeyStatus LicenseStatus => QueryStatus(nameof(LicenseStatus));

        public static bool RegistrationValid => QueryBool(nameof(RegistrationValid), CurrentProduct.Key);

        public static bool RunningOnVM => QueryBool(nameof(RunningOnVM), string.Empty);

        /// <summary>
        /// The reply is decoded as JSON, so a missing reply gives 0.
        /// </summary>
        public static ulong ClientChallenge => Query<ulong>(nameof(ClientChallenge), CurrentProduct.ToolId);

        /// <summary>
        /// Computed locally without the pipe, against the local clock, so it needs no connection.
        /// </summary>
        public static bool LicenseExpired => CurrentProduct.Expired || CurrentProduct.SubscriptionEndDate < DateTime.Now;

        /// <summary>
        /// These throw before Initialize, as _masterConfig is still null; an empty entry gives null
        /// and a malformed one throws UriFormatException.
        /// </summary>
        public static Uri RegistrationWebsite => ToUri(_masterConfig.RegistrationService);
        public static Uri RecoverUsername => ToUri(_masterConfig.RecoverUsername);
        public static Uri RecoverPassword => ToUri(_masterConfig.RecoverPassword);
        public static Uri CreateAccount => ToUri(_masterConfig.CreateAccount);
        #endregion

        /// <summary>
        /// Backing delegate that ValidateLicenseStatus invokes with a null sender.
        /// </summary>
        static EventHandler<ActivationStatusEventArgs> ValidatedProductKeyLicenseEvent;
        public static event EventHandler<ActivationStatusEventArgs> ValidatedProductKeyLicense
        {
            add { ValidatedProductKeyLicenseEvent += value; }
            remove { ValidatedProductKeyLicenseEvent -= value; }
        }

        /// <summary>
        /// Reads the cache folder's files of the app and builds <see cref="CurrentProduct"/>; not connected until <see cref="Connect"/>.
        /// </summary>
        public static void Initialize(int appId, Version version)
        {
            _appId = appId;
            _session = null;
            // For app id 42 this is the roaming application data folder plus Dorvodor\42; the XML
            // files below are located by FieldsFile through RegistrationAccess.AppDataPath, not
            // through this property.
            RegistrationCacheFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dorvodor", appId.ToString());
            // A missing AppConfig.xml still yields a config carrying the given app id, and the
            // version always comes from the argument.
            var appConfig = FieldsFile.Read("AppConfig.xml", new FieldsAppConfig { ApplicationId = appId });
            CurrentProduct = new Product(appConfig, FieldsFile.Read("Settings.xml", new FieldsSettings())) { Version = version };
            _masterConfig = FieldsFile.Read("MasterConfig.xml", new FieldsMasterConfig());
            TamperData.Reset();
        }

        /// <summary>
        /// Asks the host for this machine's session and records its server time in the tamper data.
        /// </summary>
        public static bool Connect()
        {
            // No reply leaves _session null, so the tool id and server time are not touched.
            _session = Query<RegistrationSession>(nameof(Connect), _appId.ToString());
            if (_session != null)
            {
                CurrentProduct.ToolId = _session.ToolId;
                RegistrationTamperData.RecordServerTime(_session.ServerTime);
            }
            // The connect answer is passed on in both outcomes, so a caller waiting on the connect
            // task is released even when the host did not answer.
            RegistrationAccess.ConnectAnswered(IsConnected);
            return IsConnected;
        }

        public static bool ConfirmRegistrationValid()
        {
            return QueryBool(nameof(ConfirmRegistrationValid), CurrentProduct.Key);
        }

        public static bool ValidateUserProduct()
        {
            // With no key set UserProduct is null and a null message is sent.
            return QueryBool(nameof(ValidateUserProduct), UserProduct?.Key);
        }

        public static void InitializeRegistration()
        {
            Call(nameof(InitializeRegistration), string.Empty);
        }

        public static void Cleanup()
        {
            Call(nameof(Cleanup), string.Empty);
            // The session is dropped whatever the host replied.
            _session = null;
        }

        public static bool DeactivateProduct()
        {
            return QueryBool(nameof(DeactivateProduct), CurrentProduct.Key);
        }

        public static bool ReleaseProductKey()
        {
            return QueryBool(nameof(ReleaseProductKey), CurrentProduct.Key);
        }

        /// <summary>
        /// Asks the host's time again; the clock fault clears only when the two clocks agree.
        /// </summary>
        public static bool AttemptToClearFault()
        {
            var serverTime = Query<DateTime?>(nameof(AttemptToClearFault), string.Empty);
            // With no reply this returns false without touching the tamper data, because && stops
            // at HasValue.
            return serverTime.HasValue && RegistrationTamperData.AttemptToClearFault(serverTime.Value);
        }

        /// <summary>
        /// Asks the host to validate the licence and raises <see cref="ValidatedProductKeyLicense"/> with the status it got.
        /// </summary>
        public static bool ValidateLicenseStatus()
        {
            // The event fires on every call, even without a reply; then ValidationResult becomes
            // 0, the ?? falls back to NotValid and the method returns false.
            var status = QueryStatus(nameof(ValidateLicenseStatus));
            ValidationResult = status?.Result ?? 0;
            var activationStatus = (ActivationStatus?)status ?? ActivationStatus.NotValid;
            ValidatedProductKeyLicenseEvent?.Invoke(null, new ActivationStatusEventArgs(activationStatus));
            return activationStatus == ActivationStatus.Valid;
        }

        public static void RenewLicenseStatus()
        {
            ValidationResult = QueryStatus(nameof(RenewLicenseStatus))?.Result ?? 0;
        }

        static ProductKeyStatus QueryStatus(string method)
        {
            return Query<ProductKeyStatus>(method, CurrentProduct.Key);
        }

        static bool QueryBool(string method, string message)
        {
            var reply = Call(method, message);
            // Only the first byte counts: a reply of {1} gives true, while {0}, an empty reply or
            // no reply give false.
            return reply != null && reply.Length > 0 && reply[0] != 0;
        }

        static T Query<T>(string method, string message)
        {
            var reply = Call(method, message);
            // For example the bytes of the text 42 decode to 42 as a ulong; a reply that is not
            // valid JSON for T makes JsonConvert throw.
            return reply == null ? default(T) : JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(reply));
        }

        /// <returns>The host's reply, or null when none came.</returns>
        static byte[] Call(string method, string message)
        {
            byte[] reply = null;
            PipedQueriesBool.BeginInvoke(pipe =>
            {
                // reply stays null when CallPipe reports failure; since BeginInvoke runs the
                // lambda before returning, the captured value is set by the time Call reads it.
                if (pipe.CallPipe(message, method))
                    reply = pipe.ReadBuffer;
            });
            return reply;
        }

        static Uri ToUri(string uri)
        {
            return string.IsNullOrEmpty(uri) ? null : new Uri(uri);
        }
    }
}
