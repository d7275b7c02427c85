namespace Dorvodor.Registration.Api.Model
{
    using System;

    /// <summary>
    /// One connection's state with the registration host, as the host answered Connect.
    /// </summary>
    internal sealed class RegistrationSession
    {
        /// <summary>
        /// Values are the host's, as returned by Connect, not computed locally.
        /// </summary>
        public string ToolId { get; set; }
        public string PartNumber { get; set; }
        /// <summary>
        /// The host's clock, which may differ from the local one.
        /// </summary>
        public DateTime ServerTime { get; set; }
    }
}
