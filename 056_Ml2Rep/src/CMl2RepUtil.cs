/*
 * Provides helpers for the project readers. They close a stream while ignoring any exception, open
 * the XSD schemas embedded in the running assembly, take a CRC-32 of a stream, and turn a CRC sum
 * into a lowercase hex MD5 token. The validator uses the schemas and the CRC and token pair.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Ionic.Crc;

namespace Ml2Rep
{
    public static class CMl2RepUtil
    {
        public static void CloseStrem(Stream strem)
        {
            try
            {
                if (strem == null)
                {
                    return;
                }
                strem.Close();
            }
            catch (Exception) {}
        }

        public static Stream GetMetaDataSchema()
        {
            return GetStreamFromEmbededResource(Assembly.GetExecutingAssembly(), "MetaData.xsd", ".Schemas.");
        }

        public static Stream GetTemplateNameDataSchema()
        {
            return GetStreamFromEmbededResource(Assembly.GetExecutingAssembly(), "TemplateNameData.xsd", ".Schemas.");
        }

        public static Stream GetStreamFromEmbededResource(Assembly asm, string fulFileName, string subDirectory)
        {
            // The resource name is the assembly's simple name (the text before the first comma of
            // FullName), then subDirectory, then the file name. For example, "Ml2Rep, Version=…"
            // gives "Ml2Rep.Schemas.MetaData.xsd".
            var asmName = asm.FullName.Split(new[] { ',' })[0].Trim();
            var path = asmName + subDirectory;
            return asm.GetManifestResourceStream(path + fulFileName);
        }

        public static int GetCrc(Stream stream)
        {
            var crc32 = new CRC32();
            return crc32.GetCrc32(stream);
        }

        public static string GenerateTokenHash(int crcSum)
        {
            var sb = new StringBuilder();

            var md5 = new MD5CryptoServiceProvider();
            // The sum is written as uppercase hex with no padding before the inner password is
            // appended and UTF-8 encoded. For example, 255 becomes "FF" and -1 becomes "FFFFFFFF".
            var h1 = md5.ComputeHash(new UTF8Encoding().GetBytes(crcSum.ToString("X") + CConst.ZipPass));
            for (var i = 0; i < h1.Length; i++)
            {
                // Each of the 16 hash bytes becomes two lowercase hex digits, which gives a
                // 32-character token.
                sb.Append(h1[i].ToString("x2"));
            }

            return sb.ToString();
        }
    }
}
