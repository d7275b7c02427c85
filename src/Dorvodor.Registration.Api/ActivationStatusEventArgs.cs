/*
 * Event data carrying one ActivationStatus, which an internal constructor sets and which is
 * read-only afterwards.
 */
using System;

namespace Dorvodor.Registration.Api
{
    public class ActivationStatusEventArgs : EventArgs
    {
        readonly ActivationStatus _status;

        internal ActivationStatusEventArgs(ActivationStatus status)
        {
            _status = status;
        }

        public ActivationStatus Status => _status;
    }
}
