/*
 * Gives one shared RegistrationTerms object, created on the first read of Instance and reused
 * after that, holding a sorted table of sorted string tables.
 */
using System.Collections.Generic;

namespace Dorvodor.Registration.Api
{
    public class RegistrationTerms
    {
        public enum RegistrationTermKey
        {
            toolId,
            productKey,
            activationCode,
            subscription
        }

        private static RegistrationTerms _registrationTerms = null;
        public static RegistrationTerms Instance => _registrationTerms ?? (_registrationTerms = new RegistrationTerms());

        readonly SortedList<string, SortedList<string, string>> _registrationTermsDictionary = null;
    }
}
