/*
 * Declares what a license validator holds: a session, the last validation time, event handlers and
 * a product. Dispose only sets a flag and releases nothing.
 */
using Dorvodor.Registration.Api.Model;
using System;

internal sealed partial class LicenseValidator : IDisposable
{
    static LicenseValidator _instance;
    readonly RegistrationSession _session;
    bool _disposed;
    DateTime _lastValidation;
    EventHandler<StatusEventArgs> _statusChanged;
    EventHandler<CodeEventArgs> _codeReceived;
    EventHandler<StatusEventArgs> _validated;
    Product _product;

    public void Dispose()
    {
        _disposed = true;
    }

    internal class CodeEventArgs : EventArgs
    {
        readonly int _code;
    }

    internal class StatusEventArgs : EventArgs
    {
        readonly bool _status;
    }
}
