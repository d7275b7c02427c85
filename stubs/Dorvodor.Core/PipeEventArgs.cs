// Stand-in for the maker's Dorvodor.Core pipes library (not available): only the members that
// Dorvodor.Registration.Api calls. See ClientPipe.cs for the protocol.
using System;
using System.Text;

namespace Dorvodor.Core.Pipes
{
    public class PipeEventArgs : EventArgs
    {
        readonly byte[] _message;

        public PipeEventArgs(byte[] message)
        {
            _message = message;
        }

        public string GetReadMessage()
        {
            return Encoding.UTF8.GetString(_message);
        }
    }
}
