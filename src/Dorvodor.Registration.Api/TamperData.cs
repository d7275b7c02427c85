using Dorvodor.Registration.Api.Model.Serializable;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace Dorvodor.Registration.Api
{
    /// <summary>
    /// ClockFault member indicates whether or not there was telemetry consistency errors with regard 
    /// to the previous and, or server time returned by the registration service.
    /// </summary>
    public sealed class TamperData
    {
        const string FileName = "TamperData.xml";

        FieldsTamperData _td;
        static TamperData _tamperData = null;

        public static TamperData Instance => _tamperData ?? (_tamperData = new TamperData());

        /// <summary>
        /// Reads the saved tamper data; a local clock set back from the saved server time by more whole hours
        /// than StartupClockSetbackHoursLimit is a clock fault.
        /// </summary>
        TamperData()
        {
            // The second argument carries the current product's id. Counter and fault changes stay
            // in memory until SaveTamperData.
            var product = RegistrationAccessRegistrationPipe.CurrentProduct;
            _td = FieldsFile.Read(FileName, new FieldsTamperData { AppId = product.Id });
            ServerTime = _td.ServerTime;
            // Hours are truncated toward zero. Example: saved server time 10:00 UTC and local
            // 06:30 UTC give 3.5, then 3, a fault only when 3 exceeds the limit. A local clock
            // ahead gives a negative value and never faults.
            if ((int)(_td.ServerTime - DateTime.UtcNow).TotalHours > product.AppConfig.StartupClockSetbackHoursLimit)
            {
                _td.StartupClockTamperCount++;
                _td.ClockFault = true;
            }
        }

        /// <summary>
        /// Drops the instance so that the next <see cref="Instance"/> reads the saved tamper data again.
        /// </summary>
        internal static void Reset()
        {
            // Tamper data changed but not saved is dropped along with the instance.
            _tamperData = null;
        }

        #region Properties

        /// <summary>
        /// True - Indicates a problem with the clock stamps returned by the distributed telemetry samples sent to the server
        /// False - The clock telemetry appears to be good answer.
        /// </summary>
        public bool ClockFault => _td.ClockFault;

        /// <summary>
        /// The true server time stamp from the latest returned telemetry
        /// </summary>
        public DateTime ServerTime { get; internal set; }
        #endregion

        internal void SaveTamperData()
        {
            FieldsFile.Write(FileName, _td);
        }

        /// <summary>
        /// Records the server time; a drift from the local clock past ConnectedClockErrorLimitMinutes is a clock fault.
        /// </summary>
        /// <returns>True when the two clocks agree within that limit.</returns>
        internal bool RecordServerTime(DateTime serverTime)
        {
            ServerTime = _td.ServerTime = serverTime;
            // Minutes are truncated toward zero. Example: server 12:00:00 and local 11:58:30 give
            // 1.5, then 1.
            _td.ServerTimeDrift = (int)(serverTime - DateTime.UtcNow).TotalMinutes;
            var agree = Math.Abs(_td.ServerTimeDrift) <= RegistrationAccessRegistrationPipe.CurrentProduct.AppConfig.ConnectedClockErrorLimitMinutes;
            // Only sets the fault. Clearing it is left to AttemptToClearFault.
            if (!agree)
                _td.ClockFault = true;
            return agree;
        }

        /// <summary>
        /// Clears the clock fault when the server time agrees with the local clock, and saves the tamper data.
        /// </summary>
        /// <returns>True when there is no clock fault any more.</returns>
        internal bool AttemptToClearFault(DateTime serverTime)
        {
            if (RecordServerTime(serverTime))
                _td.ClockFault = false;
            // Saved whether or not the fault cleared, so the new server time and drift are kept
            // either way.
            SaveTamperData();
            return !ClockFault;
        }
    }
}
