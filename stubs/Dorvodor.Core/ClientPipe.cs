// Stand-in for the maker's Dorvodor.Core pipes library (not available): only the members that
// Dorvodor.Registration.Api calls, over System.IO.Pipes.
// Protocol: the client writes the method and the message as two BinaryWriter strings; the server
// answers with an Int32 length followed by that many bytes, then the connection ends.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace Dorvodor.Core.Pipes
{
    public class ClientPipe : IDisposable
    {
        readonly string _name;
        readonly int _timeout;
        NamedPipeClientStream _stream;

        public ClientPipe(string name, int timeout, PipeMessageMode mode)
        {
            _name = name;
            _timeout = timeout;
        }

        #region Properties
        /// <summary>
        /// The reply to the last <see cref="CallPipe"/>; empty when none came.
        /// </summary>
        public byte[] ReadBuffer { get; private set; } = new byte[0];

        public int BytesRead => ReadBuffer.Length;
        #endregion

        /// <summary>
        /// Raised on a background thread with the reply to <see cref="SendWriteMessage"/>.
        /// </summary>
        public event EventHandler<PipeEventArgs> Read;

        /// <summary>
        /// Sends the method and the message and reads the whole reply into <see cref="ReadBuffer"/>.
        /// </summary>
        /// <returns>True when a reply came.</returns>
        public bool CallPipe(string message, string method)
        {
            ReadBuffer = new byte[0];
            try
            {
                Send(method, message);
                ReadBuffer = ReadReply();
                return true;
            }
            catch (Exception e) when (e is IOException || e is TimeoutException || e is ObjectDisposedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the message without a method; the reply comes as the <see cref="Read"/> event.
        /// Throws when the other side does not answer within the timeout.
        /// </summary>
        public void SendWriteMessage(string message)
        {
            Send(string.Empty, message);
            new Thread(() =>
            {
                byte[] reply;
                try { reply = ReadReply(); }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException) { reply = new byte[0]; }
                Read?.Invoke(this, new PipeEventArgs(reply));
            }) { IsBackground = true }.Start();
        }

        void Send(string method, string message)
        {
            _stream?.Dispose();
            _stream = new NamedPipeClientStream(".", _name, PipeDirection.InOut);
            _stream.Connect(_timeout);
            var writer = new BinaryWriter(_stream, Encoding.UTF8, true);
            writer.Write(method ?? string.Empty);
            writer.Write(message ?? string.Empty);
            writer.Flush();
        }

        byte[] ReadReply()
        {
            var reader = new BinaryReader(_stream, Encoding.UTF8, true);
            var length = reader.ReadInt32();
            var reply = reader.ReadBytes(length);
            if (reply.Length < length)
                throw new EndOfStreamException();
            return reply;
        }

        public void Dispose()
        {
            _stream?.Dispose();
            _stream = null;
        }
    }
}
