// Stand-in for the update checking app: on the pipe QATap.CheckForUpdate it reads an Installer as JSON and
// offers the newest installer of that product in its installers folder, files named
// "<product name>-<version>.<extension>"; it serves those files over HTTP on localhost at the port it is given.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace RegistrationHost
{
    sealed class UpdateChecker : IDisposable
    {
        const int Success = 0, Fail = 2;
        const int Update = 1, Upgrade = 2;

        readonly string _folder;
        readonly int _port;
        readonly HttpListener _listener = new HttpListener();

        public UpdateChecker(string folder, int port)
        {
            _folder = Path.GetFullPath(folder);
            _port = port;
            _listener.Prefixes.Add($"http://localhost:{port}/");
            _listener.Start();
            Task.Run(ServeFiles);
        }

        internal byte[] Answer(string message)
        {
            var request = JObject.Parse(message);
            var name = (string)request["Name"];
            var version = request["Version"].ToObject<Version>();
            var newest = Directory.GetFiles(_folder)
                .Select(path => new { File = Path.GetFileName(path), Version = VersionOf(Path.GetFileNameWithoutExtension(path), name) })
                .Where(found => found.Version != null && found.Version > version)
                .OrderByDescending(found => found.Version)
                .FirstOrDefault();
            if (newest == null)
                return Host.Json(new { ResultCode = Fail });

            return Host.Json(new
            {
                ResultCode = Success,
                Installer = new
                {
                    Name = name,
                    newest.Version,
                    SourceLocation = new Uri($"http://localhost:{_port}/{Uri.EscapeDataString(newest.File)}"),
                    FileName = newest.File,
                    UpdateReason = newest.Version.Major != version.Major ? Upgrade : Update,
                    IsUpgrade = newest.Version.Major != version.Major,
                    MiscData = new Dictionary<string, List<string>> { ["Message"] = new List<string> { $"Installing {name} {newest.Version}" } }
                }
            });
        }

        static Version VersionOf(string fileName, string productName)
        {
            Version version;
            return fileName.StartsWith(productName + "-") && Version.TryParse(fileName.Substring(productName.Length + 1), out version) ? version : null;
        }

        async Task ServeFiles()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    return;
                }
                _ = Task.Run(() => ServeFile(context));
            }
        }

        void ServeFile(HttpListenerContext context)
        {
            var path = Path.Combine(_folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
            using (var response = context.Response)
            {
                if (!File.Exists(path))
                {
                    response.StatusCode = 404;
                    return;
                }
                try
                {
                    using (var file = File.OpenRead(path))
                    {
                        response.ContentLength64 = file.Length;
                        file.CopyTo(response.OutputStream);
                    }
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException)
                {
                    // the download was cancelled
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
