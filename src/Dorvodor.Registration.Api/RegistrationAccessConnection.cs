/*
 * Keeps the result of the host's connect answer and completes any pending connect task with it, so
 * a waiting caller learns the outcome.
 */
using System;
using System.Threading.Tasks;

namespace Dorvodor.Registration.Api
{
    public static partial class RegistrationAccess
    {
        static TaskCompletionSource<bool> _connectTaskCompletionSource;

        static bool _connectedResult = false;

        static Tuple<bool, int> LanguageInitParentDirectoryOption = new Tuple<bool, int>(false, 0);

        /// <summary>
        /// Takes the registration host's answer to Connect.
        /// </summary>
        internal static void ConnectAnswered(bool connected)
        {
            _connectedResult = connected;
            // TrySetResult leaves an already completed task alone, so later answers only update
            // _connectedResult; with no pending source nothing is completed.
            _connectTaskCompletionSource?.TrySetResult(connected);
        }
    }
}
