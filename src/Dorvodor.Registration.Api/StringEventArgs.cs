/*
 * Event data whose two properties keep their defaults, false and null.
 */
using System;

namespace Dorvodor.Registration.Api
{
    public class StringEventArgs : EventArgs
    {
        #region Properties
        public bool StartedSuccessfully { get; } = false;
        public string Message { get; private set; } = null;
        #endregion
    }
}
