using Dorvodor.Core.Pipes;
using Dorvodor.Registration.Api.Model;
using Dorvodor.Registration.Api.Model.Serializable;
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;

namespace Dorvodor.Registration.Api
{
    public static partial class RegistrationAccess
    {
        /// <summary>
        /// The order matters: RegistrationResultProperty only accepts a new value while the stored
        /// one is Success or AppIdMismatch, so these two must stay first.
        /// </summary>
        public enum RegistrationResult
        {
            Success,
            AppIdMismatch,
            CustomerId,
            UserRegistrationFailed,
            ClockError,
            ConnectionClosed,
            Timeout,
            InvalidProductKeySerialNumber,
            ToolIdInUse,
            ProductKeyInUse,
            Fail,
            ProductKeyExpired
        }

        public static void Initialize(int appId, Version version)
        {
            RegistrationAccessRegistrationPipe.Initialize(appId, version);
        }

        static int _registrationAttemptCount = 0;

        static readonly DateTime _INVALID_TIME = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        static EventHandler ConnectedCompletedEvent;
        public static event EventHandler ConnectedCompleted
        {
            add { ConnectedCompletedEvent += value; }
            remove { ConnectedCompletedEvent -= value; }
        }

        static EventHandler RegisteredCompletedEvent;
        public static event EventHandler RegisteredCompleted
        {
            add { RegisteredCompletedEvent += value; }
            remove { RegisteredCompletedEvent -= value; }
        }

        static EventHandler DeactivatedCompletedEvent;
        /// <summary>
        /// Event that is emitted when the deactivation of the software license is complete
        /// Signals that the deactivation which occured via <see cref="DeactivateSoftwareLicense"/> has completed.
        /// </summary>
        public static event EventHandler DeactivatedCompleted
        {
            add { DeactivatedCompletedEvent += value; }
            remove { DeactivatedCompletedEvent -= value; }
        }

        static EventHandler<ActivationStatusEventArgs> ValidatedCompletedEvent;
        public static event EventHandler<ActivationStatusEventArgs> ValidatedCompleted
        {
            add { ValidatedCompletedEvent += value; }
            remove { ValidatedCompletedEvent -= value; }
        }



        public static bool IsConnected => RegistrationAccessRegistrationPipe.IsConnected;

        public static Product Product => RegistrationAccessRegistrationPipe.CurrentProduct;

        public static string ToolId => RegistrationAccessRegistrationPipe.CurrentProduct.ToolIdFormatted;

        /// <summary>
        /// This is the length of the product key in this app
        /// </summary>
        public static int ProductKeyLength => RegistrationAccessRegistrationPipe.ProductKeyLength;

        public static bool Failed3Times => false;

        static RegistrationResult _registrationResult = RegistrationResult.Success;
        public static RegistrationResult RegistrationResultProperty
        {
            get { return _registrationResult; }
            private set
            {
                // Once a result past AppIdMismatch is stored, every later value is ignored for the
                // life of the process.
                if (_registrationResult <= RegistrationResult.AppIdMismatch)
                    _registrationResult = value;
            }
        }

        static bool _deactivationResult = false;
        public static bool DeactivationResult
        {
            get { return _deactivationResult; }
            private set
            {
                _deactivationResult = value;
            }
        }


        /// <summary>
        /// TRUE, indicates the system clock of this device should be suspect as there is a fault with the telemetry received from the server
        /// FALSE, use <see cref="ServerTime"/> in <see cref="TamperData"/> for the most accurate 'server' time.
        /// </summary>
        public static bool ClockErrorAtStartup => TamperData?.ClockFault ?? false;


        /// <summary>
        /// Indicates that a periodic check with the RegistrationDLL answered there is a fault with the ticks retrieved from the
        /// server - clock error during runtime.
        /// </summary>
        public static bool ClockErrorAtRuntime { get; } = false;

        public static bool ValidateToolId(string formattedToolId)
        {
            return RegistrationAccessRegistrationPipe.UserProduct == null;
        }

        public static int AuthenticateUser()
        {
            return RegistrationAccessRegistrationPipe.ValidationResult;
        }

        public static string AppDataPath => RegistrationAccessRegistrationPipe.RegistrationCacheFolder;

        static string _language = "en-US";

        /// <summary>
        /// When a call is made to set this property, the currently installed language packs are evaluated and if the language is 
        /// installed, the language is set and true is returned.  Otherwise, false is returned.  
        /// In the event the call returns false after request a language other than "en-US", a call should be made to CancelInstallPrepareStatus
        /// followed by a call to PrepareInstall.  This will prepare the installer to install both "en-US" and the requested language for the next
        /// install operation.
        /// </summary>
        public static string Language
        {
            get { return _language; }
            set
            {
                // The comparison ignores case under the invariant culture, so "en-us" after
                // "en-US" is no change. LanguageInitParentDirectoryOption is only set when its
                // first item is still false.
                if (string.Compare(_language, value, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    _language = value; // xx-XX
                    if (!LanguageInitParentDirectoryOption.Item1)
                        LanguageInitParentDirectoryOption = new Tuple<bool, int>(true, 0);
                }
            }
        }

        public static ActivationStatus? LicenseActivationStatus
        {
            get
            {

                // Null unless connected and the user product has a formatted product key.
                if (RegistrationAccessRegistrationPipe.IsConnected && RegistrationAccessRegistrationPipe.UserProduct?.ProductKeyFormatted != null)
                {
                    var licenseStatus = RegistrationAccessRegistrationPipe.LicenseStatus;

                    // A status counts only with a positive Result and a matching part number,
                    // ignoring case. When both part numbers are null they compare equal.
                    var activationStatus = licenseStatus.Result > 0 &&
                                           licenseStatus.PartNumber?.ToUpper() == RegistrationAccessRegistrationPipe.PartNumber?.ToUpper();

                    return activationStatus ? licenseStatus : null;
                }
                else
                {
                    return null;
                }

            }
        }

        /// <summary>
        /// Used on app startup to assure that the customer code is valid; if not Activation Tab
        /// does not show and registration is never validated
        /// 
        /// This code, like the rest of this class, is not exactly "threadsafe".  Caller is responsible for making sure
        /// this method is not called, directly or indirectly, from multiple threads at the same time...
        /// </summary>
        /// <returns></returns>
        public static bool ConfirmRegistrationValid()
        {
            if (!IsConnected)
            {

                // Continuations run asynchronously so whoever completes the source is not blocked
                // inline. The Wait below has no timeout and blocks until a result is set.
                _connectTaskCompletionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                _connectTaskCompletionSource.Task.ConfigureAwait(false);
                RegistrationAccessRegistrationPipe.Connect();
                _connectTaskCompletionSource.Task.Wait();

                // Tamper data is saved and ConnectedCompleted raised only after a successful
                // connect. A failed connect throws instead of returning false.
                if (_connectedResult)
                {
                    TamperData?.SaveTamperData();
                    ConnectedCompletedEvent?.Invoke(null, new EventArgs());
                }
                else
                    throw new Exception("RegistrationAccess - Unable to connect to RegistrationDLL!");
            }
            else if (!LanguageInitParentDirectoryOption.Item1)
            {
                RegistrationAccessRegistrationPipe.Connect();
            }

            if (!_connectedResult)
                RegistrationAccessRegistrationPipe.Connect();

            return RegistrationAccessRegistrationPipe.ConfirmRegistrationValid();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public static bool ValidateSecurityCode()
        {
            return RegistrationAccessRegistrationPipe.ValidateUserProduct();
        }

        static bool _initialized = false;
        public static void InitializeRegistration()
        {
            // The first call goes through a one-off pipe and later calls through the registration
            // pipe. If the pipe call throws, _initialized stays false and the next call tries the
            // one-off pipe again.
            if (_initialized)
            {
                RegistrationAccessRegistrationPipe.InitializeRegistration();
                return;
            }

            using (ClientPipe pipe = new ClientPipe("RegistrationAccess.InitializeRegistration", 10000, PipeMessageMode.Stream))
            {
                pipe.CallPipe(string.Empty, "InitializeRegistration");
            }

            _initialized = true;
        }

        public static void Cleanup()
        {
            RegistrationAccessRegistrationPipe.Cleanup();
        }

        public static bool RegistrationValid => RegistrationAccessRegistrationPipe.RegistrationValid;

        private static TamperData TamperData => RegistrationAccessRegistrationPipe.RegistrationTamperData;

        public static ulong ClientChallengCode => RegistrationAccessRegistrationPipe.ClientChallenge;

        public static bool LicenseExpired => RegistrationAccessRegistrationPipe.LicenseExpired;

        public static bool RunningOnVM => RegistrationAccessRegistrationPipe.RunningOnVM;

        public static Uri RegistrationWebsite => RegistrationAccessRegistrationPipe.RegistrationWebsite;
        public static Uri RecoverUsername => RegistrationAccessRegistrationPipe.RecoverUsername;
        public static Uri RecoverPassword => RegistrationAccessRegistrationPipe.RecoverPassword;
        public static Uri CreateAccount => RegistrationAccessRegistrationPipe.CreateAccount;


        public static void ResetRegistrationAttemptCount()
        {
            using (ClientPipe rpc = new ClientPipe("RegistrationAccess.ResetRegistrationAttemptCount", 9999, PipeMessageMode.Stream))
            {
                rpc.CallPipe(string.Empty, "ResetRegistrationAttemptCount");
            }
        }

        /// <summary>
        /// Connect method is intended to be used to connect to the RegistrationDLL
        /// with the unlock code else use registration control so 
        /// </summary>
        public static void Connect()
        {
            _connectedResult = RegistrationAccessRegistrationPipe.Connect();
        }

        public static Task ConnectAsync()
        {
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            tcs.Task.ConfigureAwait(false);

            // Declared before it is assigned so the lambda can unsubscribe itself.
            EventHandler onConnected = null;

            onConnected = (sender, args) =>
            {
                // Unsubscribes before SetResult, so a later ConnectedCompleted cannot complete the
                // task a second time, which would throw.
                ConnectedCompleted -= onConnected;
                tcs.SetResult(true);
            };

            // Subscribed before Connect so that a raise during this call is caught. When Connect
            // returns false, the task completes only when ConnectedCompleted is raised elsewhere.
            ConnectedCompleted += onConnected;
            if (RegistrationAccessRegistrationPipe.Connect()) ConnectedCompletedEvent?.Invoke(null, new EventArgs());
            
            return tcs.Task;
        }

        public static void RegisterProduct()
        {
            using (ClientPipe rpc = new ClientPipe("RegistrationAccess.RegisterProduct", 9999, PipeMessageMode.Stream))
            {
                if (rpc.CallPipe(string.Empty, "RegisterProduct"))
                {
                    if (rpc.BytesRead > 0)
                    {
                        RegistrationResult result;
                        // The reply is read as a RegistrationResult name; a numeric string also
                        // parses. An empty or unparsable reply leaves the stored result unchanged.
                        if (Enum.TryParse((Encoding.UTF8.GetString(rpc.ReadBuffer)), out result))
                        {
                            RegistrationResultProperty = result;
                        }
                    }
                    // Raised whenever the pipe call succeeds, even when the reply held no result.
                    RegisteredCompletedEvent?.Invoke(null, new EventArgs());
                }
            }
        }

        public static void DeactivateSoftwareLicense()
        {
            // Stored before the event is raised, so DeactivatedCompleted handlers read the new
            // DeactivationResult.
            DeactivationResult = RegistrationAccessRegistrationPipe.DeactivateProduct();
            DeactivatedCompletedEvent?.Invoke(null, new EventArgs());
        }

        public static bool ReleaseSoftwareLicense()
        {
            return RegistrationAccessRegistrationPipe.ReleaseProductKey();
        }

        public static bool AttemptToClearClockTamper()
        {
            return RegistrationAccessRegistrationPipe.AttemptToClearFault();
        }

        public static bool IsActivationCodeValid(string activationCode)
        {
            // Stays false unless the pipe call succeeds with a non-empty reply. The first byte is
            // read as a bool, and any non-zero byte counts as true.
            var verdict = false;
            RegistrationAccessRegistrationPipe.PipedQueriesBool.BeginInvoke((pipe) =>
            {
                var validated = pipe.CallPipe(activationCode, nameof(IsActivationCodeValid));

                using (var stream = new MemoryStream(pipe.ReadBuffer))
                {
                    if (validated && stream.Length > 0)
                    {
                        var binaryReader = new BinaryReader(stream);
                        verdict = binaryReader.ReadBoolean();
                    }
                }
            });
            return verdict;
        }

        /// <summary>
        /// Validate the activation code against the required validations of the tool id, product key and arrival time of code
        /// all at once.
        /// </summary>
        /// <returns></returns>
        public static bool ValidateActivationCodeAgainstToolId()
        {
            // Skips the pipe call when there is no current activation status.
            if (LicenseActivationStatus == null) return false;

            var active = false;

            using (var rpc = new ClientPipe("RegistrationAccess.ValidateActivationCodeToolId", 9999, PipeMessageMode.Stream))
            {
                if (rpc.CallPipe(string.Empty, nameof(ValidateActivationCodeAgainstToolId)))
                    active = (rpc.ReadBuffer[0] == 1);
            }

            return active;
        }

        /// <summary>
        /// Used at registration validation to check only the structure of the activation code
        /// </summary>
        /// <returns></returns>
        public static bool ValidateActivationCode()
        {
            if (LicenseActivationStatus == null) return false;

            return RegistrationAccessRegistrationPipe.ValidateLicenseStatus();
        }

        public static void RenewActivationCode()
        {
            RegistrationAccessRegistrationPipe.RenewLicenseStatus();
        }

        static EventHandler<ActivationStatusEventArgs> ValidatedProductKeyLicenseHandler = null;
        public static void ValidateRegistrationAsync()
        {
            // The handler removes itself, so each call forwards at most one
            // ValidatedProductKeyLicense as ValidatedCompleted.
            ValidatedProductKeyLicenseHandler = (sender, args) =>
            {
                RegistrationAccessRegistrationPipe.ValidatedProductKeyLicense -= ValidatedProductKeyLicenseHandler;

                ValidatedCompletedEvent?.Invoke(sender, args);
            };

            // Subscribed before ValidateLicenseStatus, so a result raised during that call is
            // still forwarded.
            RegistrationAccessRegistrationPipe.ValidatedProductKeyLicense += ValidatedProductKeyLicenseHandler;

            RegistrationAccessRegistrationPipe.ValidateLicenseStatus();
        }
    }
}
