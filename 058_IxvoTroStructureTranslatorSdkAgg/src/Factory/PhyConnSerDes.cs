/*
 * Saves and loads physical connection settings as JSON files with Newtonsoft.Json. The public
 * Serialize overloads check the runtime type (serial or Ethernet) and pass the object to a private
 * writer that overwrites the target file. Without a path, each type goes to its own fixed file in
 * the working directory. DeSerializeSerial and DeSerializeEthernet read the matching file back and
 * return null if it does not exist.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.Models.Connection.Serial;

namespace IxvoTro.StructureTranslator.SdkAggregator.Factory
{
    public static class PhyConnSerDes
    {
        public static void Serialize(IPhyConnection connection)
        {
            // Pattern matching picks the concrete type. A null connection, or any other
            // implementation, falls to the default branch and throws.
            switch (connection)
            {
                case SerialPhyConnection serialProperty:
                    Serialize(serialProperty, "./SerialSettings.json");
                    break;
                case EthernetPhyConnection ethernetProperty:
                    Serialize(ethernetProperty, "./EthernetSettings.json");
                    break;
                default:
                    throw new Exception($"{nameof(IPhyConnection)} is type of {typeof(IPhyConnection)} - Not allowed!");
            }
        }

        public static void Serialize(IPhyConnection connection, string filePath)
        {
            switch (connection)
            {
                case SerialPhyConnection serialProperty:
                    // serialProperty has the static type SerialPhyConnection, so this call goes to
                    // the private typed overload, not back into this method.
                    Serialize(serialProperty, filePath);
                    break;
                case EthernetPhyConnection ethernetProperty:
                    Serialize(ethernetProperty, filePath);
                    break;
                default:
                    throw new Exception(
                        $"{nameof(PhyConnSerDes)} ==> {nameof(IPhyConnection)} is type of {typeof(IPhyConnection)} - Not allowed!");
            }
        }

        private static void Serialize(SerialPhyConnection serProps, string filePath)
        {
            // Null properties are left out of the file. On reading, those properties keep the
            // defaults of the deserialized type.
            var serializer = new JsonSerializer {NullValueHandling = NullValueHandling.Ignore};
            // StreamWriter creates the file or empties an existing one. The using declarations
            // dispose the JSON writer and then the stream when the method ends, which flushes the
            // output.
            using var stream = new StreamWriter(filePath);
            using JsonWriter writer = new JsonTextWriter(stream);
            serializer.Serialize(writer, serProps);
        }

        public static SerialPhyConnection DeSerializeSerial(string filePath = "./SerialSettings.json")
        {
            SerialPhyConnection props = null;
            var file = new FileInfo(filePath);
            // A missing file gives null rather than an exception, so callers must check the
            // result.
            if (!file.Exists) return null;

            try
            {
                var serializer = new JsonSerializer {NullValueHandling = NullValueHandling.Ignore};
                using JsonReader reader = new JsonTextReader(File.OpenText(file.FullName));
                props = serializer.Deserialize<SerialPhyConnection>(reader);
            }
            catch (Exception e)
            {
                // The exception is written to the console and then rethrown unchanged, so
                // malformed JSON and I/O errors still reach the caller.
                Console.WriteLine(e);
                throw;
            }

            return props;
        }

        private static void Serialize(EthernetPhyConnection ethProps, string filePath)
        {
            var serializer = new JsonSerializer {NullValueHandling = NullValueHandling.Ignore};
            // Same file handling as the serial writer: the file is created or emptied, then
            // flushed when the writers are disposed.
            using var stream = new StreamWriter(filePath);
            using JsonWriter writer = new JsonTextWriter(stream);
            serializer.Serialize(writer, ethProps);
        }

        public static EthernetPhyConnection DeSerializeEthernet(string filePath = "./EthernetSettings.json")
        {
            EthernetPhyConnection props = null;
            var file = new FileInfo(filePath);
            // Same contract as DeSerializeSerial: null for a missing file, and the exception is
            // rethrown if reading fails.
            if (!file.Exists) return null;

            try
            {
                var serializer = new JsonSerializer {NullValueHandling = NullValueHandling.Ignore};
                using JsonReader reader = new JsonTextReader(File.OpenText(file.FullName));
                props = serializer.Deserialize<EthernetPhyConnection>(reader);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

            return props;
        }
    }
}
