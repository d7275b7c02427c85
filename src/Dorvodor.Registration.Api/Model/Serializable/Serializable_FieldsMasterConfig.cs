/*
 * Holds the service endpoint strings of the master configuration, which XmlSerializer stores under
 * the same Fields root as the other settings classes.
 */
namespace Dorvodor.Registration.Api.Model.Serializable
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializable field structure for the master config fields.
    /// </summary>
    [Serializable]
    [XmlRoot("Fields")]
    public class FieldsMasterConfig
    {
        private string tierEndpoint;
        private string tierEndpointBeta;
        private string tierEndpointStage;
        private string registrationService;
        private string createAccount;
        private string recoverUsername;
        private string recoverPassword;

        /// <summary>
        /// No property here has an XmlElement attribute, so the element names are the property
        /// names, such as TierEndpoint; renaming a property changes which XML it reads, and an
        /// absent element leaves its value null.
        /// </summary>
        public string TierEndpoint { get { return tierEndpoint; } set { tierEndpoint = value; } }
        public string TierEndpointBeta { get { return tierEndpointBeta; } set { tierEndpointBeta = value; } }
        public string TierEndpointStage { get { return tierEndpointStage; } set { tierEndpointStage = value; } }
        public string RegistrationService { get { return registrationService; } set { registrationService = value; } }
        public string CreateAccount { get { return createAccount; } set { createAccount = value; } }
        public string RecoverUsername { get { return recoverUsername; } set { recoverUsername = value; } }
        public string RecoverPassword { get { return recoverPassword; } set { recoverPassword = value; } }
    }
}
