namespace Dorvodor.Registration.Api.Model.Serializable
{
    /// <summary>
    /// The update checking app's reply to an update check: a <see cref="UpdateResultCode"/> and,
    /// on success, the installer offered.
    /// </summary>
    public class UpdateCheck
    {
        /// <summary>
        /// Kept as an int, so a code outside UpdateResultCode still deserializes.
        /// </summary>
        public int ResultCode { get; set; }
        public Installer Installer { get; set; }
    }
}
