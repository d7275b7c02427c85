using Dorvodor.Core.Pipes;
using Dorvodor.Registration.Api;
using System;

/// <summary>
/// Sends one update-check request over a pipe and raises CheckForUpdateCompleted once with the
/// reply.
/// </summary>
internal sealed class PipeInstallerClient : IDisposable
{
    ClientPipe _pipe = null;


    /// <summary>
    /// This will send a message to the update checking app to check for an update for the specified tool
    /// </summary>
    /// <param name="installer"></param>
    public void PublishInstaller(Dorvodor.Registration.Api.Model.Installer installer)
    {
        if (installer == null) return;

        // Closes any earlier pipe and unhooks its handler, so only the latest request can answer.
        Dispose();
        _pipe = new ClientPipe("QATap.CheckForUpdate", 9999, PipeMessageMode.Stream);
        _pipe.Read += _pipe_Read;
        _pipe.SendWriteMessage(Newtonsoft.Json.JsonConvert.SerializeObject(installer));
    }

    EventHandler<Dorvodor.Registration.Api.Model.Installer> CheckForUpdateCompletedEvent;
    /// <summary>
    /// Emitted with the installer the update checking app offers, or null when it offers none.
    /// </summary>
    public event EventHandler<Dorvodor.Registration.Api.Model.Installer> CheckForUpdateCompleted
    {
        add { CheckForUpdateCompletedEvent += value; }
        remove { CheckForUpdateCompletedEvent -= value; }
    }

    private void _pipe_Read(object sender, PipeEventArgs e)
    {
        // An empty or unparsable reply deserializes to null and is reported as no installer.
        var updateCheck = Newtonsoft.Json.JsonConvert.DeserializeObject<Dorvodor.Registration.Api.Model.Serializable.UpdateCheck>(e.GetReadMessage());
        if (updateCheck?.ResultCode == (int)UpdateResultCode.Success)
        {
            // Set before raising the event, so handlers see the flag on the offered installer.
            updateCheck.Installer.AvailableOnMyServer = true;
            CheckForUpdateCompletedEvent?.Invoke(sender, updateCheck.Installer);
        }
        else
        {
            CheckForUpdateCompletedEvent?.Invoke(sender, null);
        }
        // The pipe is closed only after the handlers have run. Dispose can be called again without
        // harm.
        Dispose();
    }

    public void Dispose()
    {
        if (_pipe != null) _pipe.Read -= _pipe_Read;
        _pipe?.Dispose();
        _pipe = null;
    }
}
