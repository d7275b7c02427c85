// Stand-in for the registration host ("RegistrationDLL"). It is a licence server, so every licence answer
// is a refusal: false, a zero byte, a refusing RegistrationResult name, a ProductKeyStatus with Result 0.
// Its other answers are computed from the request and this machine.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RegistrationHost
{
    static class Registration
    {
        internal static byte[] Answer(string method, string message)
        {
            switch (method)
            {
                case "Connect":
                    return Host.Json(new { ToolId = ToolId(), PartNumber = "DOR-" + message, ServerTime = DateTime.UtcNow });
                case "AttemptToClearFault":
                    return Host.Json(DateTime.UtcNow);
                case "ClientChallenge":
                    return Host.Json(BitConverter.ToUInt64(SHA256.HashData(Encoding.UTF8.GetBytes(message)), 0));
                case "RunningOnVM":
                    return Bool(File.Exists("/proc/cpuinfo") && File.ReadAllText("/proc/cpuinfo").Contains(" hypervisor"));
                case "InitializeRegistration":
                case "ResetRegistrationAttemptCount":
                case "Cleanup":
                    return new byte[0];
                case "RegisterProduct":
                    return Encoding.UTF8.GetBytes("Fail");
                case "LicenseStatus":
                case "ValidateLicenseStatus":
                case "RenewLicenseStatus":
                    return Host.Json(new { Result = 0, ProductKey = message });
                default:
                    // every other question is a licence question: refused
                    return Bool(false);
            }
        }

        /// <summary>
        /// This machine's tool id: from its machine id where it has one, else its name.
        /// </summary>
        static string ToolId()
        {
            var machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(machine))).Substring(0, 20);
        }

        static byte[] Bool(bool value)
        {
            return new[] { (byte)(value ? 1 : 0) };
        }
    }
}
