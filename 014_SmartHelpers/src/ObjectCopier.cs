using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SmartHelpers
{
    public static class ObjectCopier
    {
        /// <summary>
        /// Perform a deep Copy of the object.
        /// </summary>
        /// <typeparam name="T">The type of object being copied.</typeparam>
        /// <param name="source">The object instance to copy.</param>
        /// <returns>The copied object.</returns>
        public static T Clone<T>(T source)
        {
            // The check uses the declared T, not the runtime type. BinaryFormatter still needs
            // every object in the graph marked serializable, or Serialize throws.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            using (Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                // Serialize leaves the position at the end, so it must be rewound before
                // Deserialize can read.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }


        /// <summary>
        /// Perform a deep Copy of the object using Xml Serialization
        /// Needed for XmlAttributes
        /// 
        /// source: https://stackoverflow.com/questions/78536/deep-cloning-objects-in-c-sharp
        /// </summary>
        /// <typeparam name="T">The type of object being copied.</typeparam>
        /// <param name="source">The object instance to copy.</param>
        /// <returns>The copied object.</returns>
        public static T CloneXml<T>(T source)
        {
            // CloneXml still requires [Serializable] on T, although XmlSerializer itself does not
            // need it.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            using (Stream stream = new MemoryStream())
            {
                // XmlSerializer copies only public read/write fields and properties, honouring Xml
                // attributes. It needs a public parameterless constructor on T.
                System.Xml.Serialization.XmlSerializer XmlSer = new System.Xml.Serialization.XmlSerializer(typeof(T));

                XmlSer.Serialize(stream, source);
                stream.Position = 0;
                return (T)XmlSer.Deserialize(stream);
            }
        }

    }
}
