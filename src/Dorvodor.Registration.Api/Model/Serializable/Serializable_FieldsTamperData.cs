/*
 * Holds clock-related and activation values serialized as XML under the shared Fields root, each
 * through a plain field accessor with no checks.
 */
namespace Dorvodor.Registration.Api.Model.Serializable
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot("Fields")]
    public class FieldsTamperData
    {
        private bool clockFault;
        private bool createdAtRuntime;
        private int appId;
        private string activationCode;

        private int startupClockTamperCount;
        private DateTime serverTime;
        private int serverTimeDriftage;


        [XmlElement("clockFault")]
        public bool ClockFault { get { return clockFault; } set { clockFault = value; } }

        [XmlElement("createdAtRuntime")]
        public bool CreatedAtRuntime { get { return createdAtRuntime; } set { createdAtRuntime = value; } }

        [XmlElement("appId")]
        public int AppId { get { return appId; } set { appId = value; } }

        [XmlElement("activationCode")]
        public string ActivationCode { get { return activationCode; } set { activationCode = value; } }

        [XmlElement("startupClockTamperCount")]
        public int StartupClockTamperCount { get { return startupClockTamperCount; } set { startupClockTamperCount = value; } }
        /// <summary>
        /// With no XmlElement attribute, this is written as a dateTime element named ServerTime; if
        /// the element is absent, the value stays DateTime.MinValue.
        /// </summary>
        public DateTime ServerTime { get { return serverTime; } set { serverTime = value; } }
        /// <summary>
        /// XmlSerializer names this element ServerTimeDrift after the property, not after the
        /// backing field, so renaming the field does not change the XML.
        /// </summary>
        public int ServerTimeDrift { get { return serverTimeDriftage; } set { serverTimeDriftage = value; } }
    }
}
