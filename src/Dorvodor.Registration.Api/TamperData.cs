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
        FieldsTamperData _td;
        static TamperData _tamperData = null;

        public static TamperData Instance => _tamperData ?? (_tamperData = new TamperData());

        #region Properties

        /// <summary>
        /// True - Indicates a problem with the clock stamps returned by the distributed telemetry samples sent to the server
        /// False - The clock telemetry appears to be good answer.
        /// </summary>
        public bool ClockFault { get; }

        /// <summary>
        /// The true server time stamp from the latest returned telemetry
        /// </summary>
        public DateTime ServerTime { get; internal set; }
        #endregion
    }
}
