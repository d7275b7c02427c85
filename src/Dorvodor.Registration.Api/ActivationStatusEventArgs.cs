using System;

namespace Dorvodor.Registration.Api
{
    public class ActivationStatusEventArgs : EventArgs
    {
        readonly ActivationStatus _status;

        public ActivationStatus Status => _status;
    }
}
