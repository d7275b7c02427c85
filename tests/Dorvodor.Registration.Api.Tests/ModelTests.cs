/*
 * Pins how the model types convert between forms. It covers an installer with nested MiscData
 * making an XML round trip, an entered code cut into sections, a key status mapped to an
 * activation status, update results split by reason, and an installer read from a JSON
 * update-check reply. These are the same shapes that UpdateChecker.Answer writes.
 */
using Dorvodor.Registration.Api.DorvodorRegistrationService;
using Dorvodor.Registration.Api.Model;
using Dorvodor.Registration.Api.Model.Serializable;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Dorvodor.Registration.Api.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ASerializableInstallerWithMiscDataRoundTripsThroughXml()
        {
            // MiscData maps names to lists of strings, so this exercises SerializableDictionary
            // with a List<string> value nested inside the installer's XML.
            var installer = new SerializableInstaller { Name = "SampleProduct", Version = "2.0.0", MiscData = new SerializableDictionary<string, List<string>>() };
            installer.MiscData.Add("LaunchPaths", new List<string> { "bin/a", "bin/b" });
            installer.MiscData.Add("CommandLine", new List<string> { "--quiet" });
            var serializer = new XmlSerializer(typeof(SerializableInstaller));
            var xml = new StringWriter();

            serializer.Serialize(xml, installer);
            var read = (SerializableInstaller)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal("2.0.0", read.Version);
            Assert.Equal(new[] { "bin/a", "bin/b" }, read.MiscData["LaunchPaths"]);
            Assert.Equal(new[] { "--quiet" }, read.MiscData["CommandLine"]);
        }

        [Fact]
        public void CodeEntryHelperCutsACodeIntoItsSections()
        {
            // With a layout of 5, 5 and 5, the dash and the space are not kept: "ABCDE-FGHIJ
            // KLMNO" gives three full sections.
            Assert.Equal(new[] { "ABCDE", "FGHIJ", "KLMNO" }, new CodeEntryHelper(new[] { 5, 5, 5 }, "ABCDE-FGHIJ KLMNO").CodeSections);
            // A code shorter than the layout yields only the sections it reaches. Seven characters
            // give ABCDE and a partial FG, with no third, empty section.
            Assert.Equal(new[] { "ABCDE", "FG" }, new CodeEntryHelper(new[] { 5, 5, 5 }, "ABCDEFG").CodeSections);
        }

        [Fact]
        public void AProductKeyStatusConvertsToTheActivationStatusItMeans()
        {
            // A null status converts to a null ActivationStatus, not to a default value.
            Assert.Null((ActivationStatus?)(ProductKeyStatus)null);
            // Result decides first: with Result 0 the key is NotValid even though KeyStatus says
            // Expired. With Result 1 the same KeyStatus gives Expired.
            Assert.Equal(ActivationStatus.NotValid, (ActivationStatus?)new ProductKeyStatus { Result = 0, KeyStatus = "Expired" });
            Assert.Equal(ActivationStatus.Expired, (ActivationStatus?)new ProductKeyStatus { Result = 1, KeyStatus = "Expired" });
        }

        [Fact]
        public void UpdateResultsPickTheUpdateAndTheUpgradeByTheirReason()
        {
            var update = new Installer { UpdateReason = (int)UpdateReason.Update };
            var upgrade = new Installer { UpdateReason = (int)UpdateReason.Upgrade };

            // The upgrade is listed first, so the installers are matched by UpdateReason, not by
            // position. A failed result with a null list leaves both properties null.
            var results = new UpdateResults(UpdateResultCode.Success, new List<Installer> { upgrade, update });
            var nothing = new UpdateResults(UpdateResultCode.Fail, null);

            Assert.Same(update, results.Update);
            Assert.Same(upgrade, results.Upgrade);
            Assert.Null(nothing.Update);
            Assert.Null(nothing.Upgrade);
        }

        [Fact]
        public void AnInstallerReadFromAnUpdateCheckReplyComesBackWhole()
        {
            var reply = "{\"ResultCode\":0,\"Installer\":{\"Name\":\"SampleProduct\",\"Version\":\"2.0.0\",\"FileName\":\"SampleProduct-2.0.0.sh\","
                + "\"SourceLocation\":\"http://localhost:8765/SampleProduct-2.0.0.sh\",\"UpdateReason\":2,\"MiscData\":{\"CommandLine\":[\"--quiet\"],"
                + "\"InstallShieldLink\":[\"http://localhost:8765/SampleProduct-2.0.0.sh\"]}}}";

            var installer = JsonConvert.DeserializeObject<UpdateCheck>(reply).Installer;

            Assert.Equal("SampleProduct", installer.Name);
            // The version arrives as the string "2.0.0" and must come back as a System.Version.
            Assert.Equal(new Version(2, 0, 0), installer.Version);
            Assert.Equal("SampleProduct-2.0.0.sh", installer.FileName);
            Assert.Equal(new Uri("http://localhost:8765/SampleProduct-2.0.0.sh"), installer.SourceLocation);
            Assert.Equal((int)UpdateReason.Upgrade, installer.UpdateReason);
            // CommandLine is filled from the MiscData list of that name, and an installer read
            // from a reply reports Location.Server.
            Assert.Equal("--quiet", installer.CommandLine);
            Assert.Equal(Location.Server, installer.Location);
        }
    }
}
