// Stand-in for the registration host and the update checking app (see Program.cs): serves their pipes in
// the protocol of stubs/Dorvodor.Core. A request is the method and the message as two BinaryWriter
// strings; the reply is an Int32 length followed by that many bytes.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RegistrationHost
{
    public sealed class Host : IDisposable
    {
        static readonly string[] RegistrationPipes =
        {
            "RegistrationAccess.RegistrationPipe",
            "RegistrationAccess.InitializeRegistration",
            "RegistrationAccess.ResetRegistrationAttemptCount",
            "RegistrationAccess.RegisterProduct",
            "RegistrationAccess.ValidateActivationCodeToolId"
        };

        readonly CancellationTokenSource _stop = new CancellationTokenSource();
        readonly List<Task> _servers = new List<Task>();
        readonly UpdateChecker _updateChecker;

        public Host(string installersFolder, int httpPort)
        {
            _updateChecker = new UpdateChecker(installersFolder, httpPort);
            foreach (var pipeName in RegistrationPipes)
                Serve(pipeName, Registration.Answer);
            Serve("QATap.CheckForUpdate", (method, message) => _updateChecker.Answer(message));
        }

        internal static byte[] Json(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
        }

        void Serve(string pipeName, Func<string, string, byte[]> answer)
        {
            _servers.Add(Task.Run(async () =>
            {
                while (true)
                {
                    var server = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    try
                    {
                        await server.WaitForConnectionAsync(_stop.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        server.Dispose();
                        return;
                    }
                    _ = Task.Run(() => Reply(server, answer));
                }
            }));
        }

        static void Reply(NamedPipeServerStream server, Func<string, string, byte[]> answer)
        {
            using (server)
            {
                try
                {
                    var reader = new BinaryReader(server, Encoding.UTF8, true);
                    var method = reader.ReadString();
                    var reply = answer(method, reader.ReadString());
                    var writer = new BinaryWriter(server, Encoding.UTF8, true);
                    writer.Write(reply.Length);
                    writer.Write(reply);
                    writer.Flush();
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        public void Dispose()
        {
            _stop.Cancel();
            Task.WaitAll(_servers.ToArray());
            _updateChecker.Dispose();
        }
    }
}
