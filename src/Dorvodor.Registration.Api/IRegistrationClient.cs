using Dorvodor.Registration.Api.Model;
using System;

/// <summary>
/// A client that fetches from a server what the registration flow needs; here the installer of an update.
/// </summary>
internal interface IRegistrationClient
{
    bool Download(Installer installer, Func<bool> cancelled, Action<int> progress);
}
