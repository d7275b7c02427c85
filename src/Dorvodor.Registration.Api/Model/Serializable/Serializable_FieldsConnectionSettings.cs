/*
 * Holds three connection strings serialized as XML under the shared Fields root; with no
 * XmlElement attributes, each element takes its property name, and a missing element leaves its
 * property null.
 */
namespace Dorvodor.Registration.Api.Model.Serializable
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("Fields")]
    public class FieldsConnectionSettings
    {
        private string tier;
        private string updateZone;
        private string legacySoftwareTier;

        public string Tier { get { return tier; } set { tier = value; } }
        public string UpdateZone { get { return updateZone; } set { updateZone = value; } }
        public string LegacySoftwareTier { get { return legacySoftwareTier; } set { legacySoftwareTier = value; } }
    }
}
