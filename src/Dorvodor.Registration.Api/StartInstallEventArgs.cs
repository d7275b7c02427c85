using System;
using Newtonsoft.Json;

namespace Dorvodor.Registration.Api
{
    public class StartInstallEventArgs : EventArgs
    {
        #region Properties
        public bool StartedSuccessfully { get; private set; } = false;
        public string Message { get; private set; } = null;
        #endregion
    }
}
