using Dorvodor.Registration.Api.Model;
using System.IO;

/// <summary>
/// The folder that holds downloaded installers.
/// </summary>
internal sealed class InstallerCache
{
    readonly string _folder;

    public InstallerCache(string folder)
    {
        _folder = folder;
    }

    /// <summary>
    /// Where the installer's file is kept once downloaded.
    /// </summary>
    public string PathOf(Installer installer)
    {
        Directory.CreateDirectory(_folder);
        return Path.Combine(_folder, installer.FileName);
    }
}
