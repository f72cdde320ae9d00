/*
 * Loads an XML document embedded as a manifest resource in the executing assembly, found by the
 * end of its resource name, and returns null when no such resource or stream exists.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Ion.Sdk.Delta.Common
{
    public class InternalXmlLoader
    {
        internal static XElement LoadXmlFileFromInternalResources(string fileName)
        {
            // Resource names carry a namespace prefix, so the match is by suffix; if more than one
            // name matches, SingleOrDefault throws InvalidOperationException.
            var xResource = Assembly.GetExecutingAssembly().GetManifestResourceNames().SingleOrDefault(x => x.EndsWith(fileName));
            if (string.IsNullOrEmpty(xResource))
                return null;

            XElement xElement;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(xResource))
            {
                if (stream == null)
                    return null;

                xElement = XElement.Load(stream);
                stream.Close();
            }

            return xElement;
        }
    }
}
