// Stand-in for the two programs that Dorvodor.Registration.Api talks to, neither of which is available:
// the registration host ("RegistrationDLL"), a licence server that refuses every licence request
// (Registration.cs), and the update checking app (UpdateChecker.cs). It serves their pipes until stopped.
// Usage: RegistrationHost <installers folder> <http port>
using System;
using System.Threading;

namespace RegistrationHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: RegistrationHost <installers folder> <http port>");
                Environment.Exit(2);
            }
            using (new Host(args[0], int.Parse(args[1])))
            {
                Console.WriteLine($"Registration host stand-in: serving the registration pipes and QATap.CheckForUpdate, installers from {args[0]} on port {args[1]}. Ctrl+C stops it.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
