/*
 * Holds an update check's result code and offered installers, and picks out the first upgrade and
 * the first update among them by UpdateReason.
 */
using Dorvodor.Registration.Api.Model;
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.Registration.Api
{
    public class UpdateResults
    {
        internal UpdateResults(UpdateResultCode resultCode, List<Installer> installers)
        {
            ResultCode = resultCode;
            Installers = installers;
        }

        #region Properties
        public UpdateResultCode ResultCode { get; private set; }
        public List<Installer> Installers { get; private set; }

        /// <summary>
        /// Null when the list is null or empty, or when no installer has the Upgrade reason; only
        /// the first match is returned.
        /// </summary>
        public Installer Upgrade => Installers != null && Installers.Count > 0 ? Installers?.FirstOrDefault(i => i.UpdateReason == (int)UpdateReason.Upgrade) : null;
        public Installer Update => Installers != null && Installers.Count > 0 ? Installers?.FirstOrDefault(i => i.UpdateReason == (int)UpdateReason.Update) : null;
        #endregion
    }
}
