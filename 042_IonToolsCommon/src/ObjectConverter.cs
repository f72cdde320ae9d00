/*
 * Static helpers that convert objects to and from JSON (Newtonsoft.Json), XML (XmlSerializer),
 * BinaryFormatter bytes, Base64 and files. Two overlapping families exist: the To/From methods
 * choose a format through FileType and fall back to the mutable static DefaultFileType, while the
 * ObjectTo and ToObject methods name their format directly. File readers differ when the file is
 * missing: the JSON readers return null, whereas the binary and XML readers throw from
 * File.ReadAllBytes, File.ReadAllText or StreamReader.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Newtonsoft.Json;

namespace Ion.Tools.Common
{
    public static class ObjectConverter
    {
        /// <summary>
        /// None means that DefaultFileType decides the format.
        /// </summary>
        public enum FileType {None, Json, Binary}

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json) where T : class
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static void ToJsonFile(object obj, string fileName)
        {
            var json = ToJson(obj);
            File.WriteAllText(fileName, json);
        }

        /// <summary>
        /// A missing file yields null instead of an exception, but an existing file with invalid
        /// JSON still throws from the deserializer.
        /// </summary>
        public static T FromJsonFile<T>(string fileName) where T : class
        {
            T result = default;
            if (File.Exists(fileName))
                result = FromJson<T>(File.ReadAllText(fileName));
            return result;
        }

        public static void ToBinaryFile(object obj, string fileName)
        {
            File.WriteAllBytes(fileName, ToByteArray(obj));
        }

        public static T FromBinaryFile<T>(string fileName) where T : class
        {
            return FromByteArray<T>(File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// Example: with DefaultFileType left at Binary, FromFile&lt;Foo&gt;(path) reads through
        /// BinaryFormatter, and passing FileType.Json switches to the JSON reader; an undefined
        /// FileType value returns null.
        /// </summary>
        public static T FromFile<T>(string fileName, FileType type = FileType.None) where T : class
        {
            if (type == FileType.None) type = DefaultFileType;
            if (type == FileType.Json) return FromJsonFile<T>(fileName);
                                if (type == FileType.Binary) return FromBinaryFile<T>(fileName);
            return default;
        }

        /// <summary>
        /// Chooses the format the same way as FromFile; an unmatched type writes nothing.
        /// </summary>
        public static void ToFile(object obj, string fileName, FileType type = FileType.None)
        {
            if (type == FileType.None) type = DefaultFileType;
            if (type == FileType.Json) ToJsonFile(obj, fileName);
            else if (type == FileType.Binary) ToBinaryFile(obj, fileName);
        }

        private static byte[] ToByteArray(object obj)
        {
            // A null object yields null, so ToBinaryFile(null, path) throws from
            // File.WriteAllBytes.
            if (obj == null) return null;
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }

        /// <summary>
        /// Copies the bytes into a stream and rewinds to position 0 before deserializing; the cast
        /// throws InvalidCastException if the stored object is not a T.
        /// </summary>
        private static T FromByteArray<T>(byte[] arrBytes)
        {
            var memStream = new MemoryStream();
            var binForm = new BinaryFormatter();
            memStream.Write(arrBytes, 0, arrBytes.Length);
            memStream.Seek(0, SeekOrigin.Begin);
            return (T)binForm.Deserialize(memStream);
        }

        /// <summary>
        /// Decodes Base64 and reads the bytes as UTF-8, so "aGk=" gives "hi"; malformed or null
        /// input returns an empty string instead of throwing.
        /// </summary>
        public static string Base64StringToString(string data)
        {
            var result = "";
            try
            {
                byte[] encodedDataAsBytes = Convert.FromBase64String(data);
                result = Encoding.UTF8.GetString(encodedDataAsBytes);
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Inverse of Base64StringToString; a null input is caught and gives an empty string.
        /// </summary>
        public static string StringToBase64String(string data)
        {
            try
            {
                byte[] encode = Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(encode);
            }
            catch (Exception)
            {
                // ignored
            }

            return string.Empty;
        }

        public static string ObjectToBase64(object obj)
        {
            return BytesToBase64(ObjectToBytes(obj));
        }

        public static void ObjectToBinaryFile(object obj, string path)
        {
            File.WriteAllBytes(path, ObjectToBytes(obj));
        }

        /// <summary>
        /// Public twin of ToByteArray, with the same null-in, null-out rule.
        /// </summary>
        public static byte[] ObjectToBytes(object obj)
        {
            if (obj == null) return null;
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }

        public enum JsonFormat {None, Indented}

        /// <summary>
        /// Only JsonFormat.None produces compact output; any other value produces indented output.
        /// </summary>
        public static string ObjectToJson(object obj, JsonFormat formatting = JsonFormat.None)
        {
            return JsonConvert.SerializeObject(obj, formatting == JsonFormat.None ? Formatting.None : Formatting.Indented);
        }

        public static void ObjectToJsonFile(object obj, string path, JsonFormat formatting = JsonFormat.None)
        {
            var json = ObjectToJson(obj, formatting);
            File.WriteAllText(path, json);
        }

        /// <summary>
        /// Serializes against the runtime type, so a derived object keeps its own members; obj must
        /// not be null because GetType is called on it.
        /// </summary>
        public static string ObjectToXml(object obj)
        {
            var result = new StringBuilder();
            using (var writer = new StringWriter(result))
            {
                new System.Xml.Serialization.XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }

            return result.ToString();
        }

        /// <summary>
        /// Serializes against the compile-time type T rather than the runtime type, unlike the
        /// object overload.
        /// </summary>
        public static string ObjectToXml<T>(T obj)
        {
            var result = new StringBuilder();
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var writer = new StringWriter(result))
            {
                serializer.Serialize(writer, obj);
            }

            return result.ToString();
        }

        /// <summary>
        /// The call binds to ObjectToXml(object), because overload resolution prefers the
        /// non-generic method when both match an object argument exactly.
        /// </summary>
        public static void ObjectToXmlFile(object obj, string path)
        {
            var xml = ObjectToXml(obj);
            File.WriteAllText(path, xml);
        }

        public static void ObjectToXmlFile<T>(T obj, string path)
        {
            // Inside this generic method, the call binds to ObjectToXml<T>, so serialization uses
            // the static type T.
            var xml = ObjectToXml(obj);
            File.WriteAllText(path, xml);
        }

        /// <summary>
        /// Writes through a UTF-8 StreamWriter, so the XML declaration names UTF-8; ObjectToXmlFile
        /// goes through a StringWriter, whose declaration names UTF-16.
        /// </summary>
        public static void ObjectToXmlFileWithSerializer(object obj, string path)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
            using (var writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                serializer.Serialize(writer, obj);
            }
        }

        public static void ObjectToXmlFileWithSerializer<T>(T obj, string path)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                serializer.Serialize(writer, obj);
            }
        }

        public static T JsonToObject<T>(string obj) where T : class
        {
            return JsonConvert.DeserializeObject<T>(obj);
        }

        public static T JsonFileToObject<T>(string path) where T : class
        {
            T result = default;
            if (File.Exists(path))
                result = JsonToObject<T>(File.ReadAllText(path));
            return result;
        }

        /// <summary>
        /// Reads through a StringReader; malformed XML makes Deserialize throw
        /// InvalidOperationException.
        /// </summary>
        public static T XmlToObject<T>(string obj) where T : class
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var reader = new StringReader(obj))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static T XmlFileToObject<T>(string path) where T : class
        {
            return XmlToObject<T>(File.ReadAllText(path));
        }

        public static T XmlFileToObjectWithSerializer<T>(string path)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var reader = new StreamReader(path, Encoding.UTF8))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static byte[] Base64ToBytes(string obj)
        {
            return Convert.FromBase64String(obj);
        }

        /// <summary>
        /// Inverse of ObjectToBase64: decodes the Base64 text, then deserializes it with
        /// BinaryFormatter.
        /// </summary>
        public static T Base64ToObject<T>(string obj)
        {
            return BytesToObject<T>(Base64ToBytes(obj));
        }

        /// <summary>
        /// Unlike Base64StringToString, bad or null input throws here.
        /// </summary>
        public static string Base64ToString(string data)
        {
            byte[] encode = Convert.FromBase64String(data);
            return Encoding.UTF8.GetString(encode);
        }

        public static string BytesToBase64(byte[] obj)
        {
            return Convert.ToBase64String(obj);
        }

        public static void BytesToFile(byte[] obj, string path)
        {
            File.WriteAllBytes(path, obj);
        }

        public static T BytesToObject<T>(byte[] arrBytes)
        {
            var memStr = new MemoryStream();
            var binForm = new BinaryFormatter();
            memStr.Write(arrBytes, 0, arrBytes.Length);
            memStr.Seek(0, SeekOrigin.Begin);
            return (T)binForm.Deserialize(memStr);
        }

        /// <summary>
        /// Reinterprets raw bytes as UTF-16 code units, two bytes per char. Example: 3 bytes give
        /// (3+1)/2 = 2 chars, and the last char is built from the odd byte plus a zero byte.
        /// </summary>
        public static string BytesToString(byte[] bytes)
        {
            var numHexChars = bytes.Length / 2;
            if (bytes.Length % 2 == 1)
                numHexChars = (bytes.Length + 1) / 2;
            var charArray = new char[numHexChars];
            Buffer.BlockCopy(bytes, 0, charArray, 0, bytes.Length);
            return new string(charArray);
        }

        public static string StringToBase64(string data)
        {
            var encode = Encoding.UTF8.GetBytes(data);
            return Convert.ToBase64String(encode);
        }

        /// <summary>
        /// Copies each char's two bytes, so the result is twice the string's length; together with
        /// BytesToString this restores the same chars without any text encoding.
        /// </summary>
        public static byte[] StringToBytes(string str)
        {
            var bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public static void StringToFile(string obj, string path)
        {
            File.WriteAllText(path, obj);
        }

        public static byte[] FileToBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        public static string FileToString(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Same as FromBinaryFile: a missing file throws rather than returning null.
        /// </summary>
        public static T BinaryFileToObject<T>(string path) where T : class
        {
            return BytesToObject<T>(File.ReadAllBytes(path));
        }

        /// <summary>
        /// Mutable and shared by every caller, so changing it changes every FromFile and ToFile
        /// call that passes FileType.None.
        /// </summary>
        public static FileType DefaultFileType = FileType.Binary;
    }
}
