using Dorvodor.Core.Pipes;
using Dorvodor.Registration.Api.Extensions;
using Dorvodor.Registration.Api.Model;
using Dorvodor.Registration.Api.Model.Serializable;

namespace Dorvodor.Registration.Api
{
    public class SoftwareUpdateAccess
    {
        static SoftwareUpdateAccess _instance;

        #region Properties
        readonly object _syncronousBreaker;
        volatile bool _reaped;

        public static SoftwareUpdateAccess Instance => _instance ?? (_instance = new SoftwareUpdateAccess());

        public bool Cancel { get; set; } = false;

        public bool InstallHasStarted { get; } = false;
        #endregion
    }
}
