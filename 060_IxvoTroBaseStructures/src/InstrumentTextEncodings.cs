/*
 * Maps upper-case language names to text encodings and serves them from a static dictionary built
 * lazily. The XeEncodings getter builds the table on first read, and GetEncodingByLanguage reads
 * through that getter, so callers need no setup call first.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IxvoTro.BaseStructures
{
    public class InstrumentTextEncodings
    {

        /// <summary>
        /// Stays null until XeEncodings is first read.
        /// </summary>
        private static Dictionary<string, Encoding> _encodings;
        public static Dictionary<string, Encoding> XeEncodings
        {
            get
            {
                // A null table and an empty table both trigger a rebuild, so a cleared dictionary
                // gets its full set back on the next read.
                if (_encodings == null || _encodings.Count == 0) SetEncodings();
                return _encodings;
            }
        }

        private static void SetEncodings()
        {
            // Keys must stay distinct, because the initializer calls Add for each pair and a
            // repeated key throws, which makes the getter fail. Several spellings of one language
            // share a code page: "ESPANOL" and "ESPAÑOL" both give 1252.
            _encodings = new Dictionary<string, Encoding>
            {
                {"ENGLISH", Encoding.GetEncoding(1252)},
                { "SLOVENSKO", Encoding.GetEncoding(1250)},
                { "SLOVENŠČINA", Encoding.GetEncoding(1250)}, 
                { "SLOVENSKY", Encoding.GetEncoding(1250)},
                { "DEUTSCH", Encoding.GetEncoding(1252)},
                {"ESPANOL", Encoding.GetEncoding(1252) },
                { "ESPAÑOL", Encoding.GetEncoding(1252) },
                { "ESPAŃOL", Encoding.GetEncoding(1252) },
                { "PORTUGUS", Encoding.GetEncoding(1252) },
                { "PORTUGUĘS", Encoding.GetEncoding(1252) },
                { "PORTUGUÊS", Encoding.GetEncoding(1252) }, 
                { "Portuguese".ToUpper(), Encoding.GetEncoding(1252) },
                { "Portugal".ToUpper(), Encoding.GetEncoding(1252) },
                { "FRANCAIS", Encoding.GetEncoding(1252) },
                { "DANSK",Encoding.GetEncoding(1252) },
                { "NORSK", Encoding.GetEncoding(1252) },
                { "SVENSKA", Encoding.GetEncoding(1252) },
                { "HUNGARIAN", Encoding.GetEncoding(1250) },
                { "MAGYAR", Encoding.GetEncoding(1250) },
                { "NEDERLANDS", Encoding.GetEncoding(1252) },
                { "SUOMI", Encoding.GetEncoding(1252) },
                { "POLSKI", Encoding.GetEncoding(1250) },
                { "ITALIANO", Encoding.GetEncoding(1252) },
                { "ITALIAN", Encoding.GetEncoding(1252) },
                { "TURKCE", Encoding.GetEncoding(1254) },
                { "ČESKY", Encoding.GetEncoding(1250) },
                { "ÍSLENSKA", Encoding.GetEncoding(1252) },
                { "úéřáň", Encoding.GetEncoding(1255) },
                { "ĐÓŃŃĘČÉ", Encoding.GetEncoding(1251) },
                { "РУССКИЙ", Encoding.GetEncoding(1251) },
                { "ĹËËÇÍÉĘÁ", Encoding.GetEncoding(1253) }
            };
            }


            public static Encoding GetEncodingByLanguage(string language)
            {
                // The dictionary's default comparer is case-sensitive, so "POLSKI" returns code
                // page 1250 but "Polski" throws. A null language makes ContainsKey throw
                // ArgumentNullException before the message is built.
                if (!XeEncodings.ContainsKey(language))
                    throw new Exception("Encoding for: " + language + " not supported!");
                return XeEncodings[language];
            }
    }
    
        
}
