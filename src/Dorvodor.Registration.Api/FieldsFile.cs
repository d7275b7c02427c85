using System.IO;
using System.Xml.Serialization;

namespace Dorvodor.Registration.Api
{
    /// <summary>
    /// Reads and writes the XML files of the [XmlRoot("Fields")] classes in the registration cache folder.
    /// </summary>
    internal static class FieldsFile
    {
        /// <returns>The fields saved in the file, or <paramref name="missing"/> when there is no such file.</returns>
        internal static T Read<T>(string fileName, T missing)
        {
            var path = Path.Combine(RegistrationAccess.AppDataPath, fileName);
            if (!File.Exists(path)) return missing;

            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        internal static void Write<T>(string fileName, T fields)
        {
            Directory.CreateDirectory(RegistrationAccess.AppDataPath);
            using (var stream = File.Create(Path.Combine(RegistrationAccess.AppDataPath, fileName)))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, fields);
            }
        }
    }
}
