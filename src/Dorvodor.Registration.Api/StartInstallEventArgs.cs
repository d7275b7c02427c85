/*
 * Carries whether an installer process started and a message, both set once through the internal
 * constructor.
 */
using System;
using Newtonsoft.Json;

namespace Dorvodor.Registration.Api
{
    public class StartInstallEventArgs : EventArgs
    {
        internal StartInstallEventArgs(bool startedSuccessfully, string message)
        {
            StartedSuccessfully = startedSuccessfully;
            Message = message;
        }

        #region Properties
        public bool StartedSuccessfully { get; private set; } = false;
        public string Message { get; private set; } = null;
        #endregion
    }
}
