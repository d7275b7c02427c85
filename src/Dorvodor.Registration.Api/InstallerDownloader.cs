using Dorvodor.Registration.Api.Model;
using System;
using System.IO;
using System.Net.Http;

internal sealed partial class InstallerDownloader
{
    readonly HttpClient _httpClient = new HttpClient();

    public InstallerDownloader(InstallerCache installerCache)
    {
        this.installerCache = installerCache;
    }

    /// <summary>
    /// Downloads the installer from its SourceLocation into the installer cache, filling its DownloadPath,
    /// DownloadSize and BytesDownloaded, and reports the percentage done.
    /// </summary>
    /// <returns>True when the whole file arrived; false when it was cancelled or failed (the reason in Error).</returns>
    public bool Download(Installer installer, Func<bool> cancelled, Action<int> progress)
    {
        DownloadUri = installer.SourceLocation;
        installer.DownloadPath = installerCache.PathOf(installer);
        installer.BytesDownloaded = 0;
        try
        {
            using (var response = _httpClient.Send(new HttpRequestMessage(HttpMethod.Get, DownloadUri), HttpCompletionOption.ResponseHeadersRead).EnsureSuccessStatusCode())
            using (var source = response.Content.ReadAsStream())
            using (var target = File.Create(installer.DownloadPath))
            {
                installer.DownloadSize = response.Content.Headers.ContentLength ?? 0;
                var buffer = new byte[81920];
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (cancelled())
                        return false;
                    target.Write(buffer, 0, read);
                    installer.BytesDownloaded += read;
                    if (installer.DownloadSize > 0)
                        progress((int)(installer.BytesDownloaded * 100 / installer.DownloadSize));
                }
            }
            // the installer is started as a program: it needs its run bit where the file system has one
            if (!OperatingSystem.IsWindows())
                File.SetUnixFileMode(installer.DownloadPath, File.GetUnixFileMode(installer.DownloadPath) | UnixFileMode.UserExecute);
            return true;
        }
        catch (Exception e) when (e is HttpRequestException || e is IOException)
        {
            installer.Error = e;
            return false;
        }
    }

    public void Dispose()
    {
        _httpClient.Dispose();
    }
}
