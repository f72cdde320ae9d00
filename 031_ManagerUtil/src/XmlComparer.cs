/*
 * Compares two XML documents while ignoring the order of sibling nodes, and converts between
 * XmlDocument and XDocument. AreEqualNoOrder hands the root elements to a recursive check. That
 * check compares names, trimmed values and attributes, then pairs each child of A with the first
 * equal child of B. Matched children are removed from their parents, so a call strips the root
 * elements' matched children from both input documents.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.Management.Instrumentation;

namespace Manager.Util
{
    public static class XmlComparer
    {
        public static bool AreEqualNoOrder(System.Xml.XmlDocument docA, System.Xml.XmlDocument docB)
        {
            return nodesAreEqualNoOrder(docA.DocumentElement, docB.DocumentElement);
        }
        private static bool nodesAreEqualNoOrder(System.Xml.XmlNode nodeA, System.Xml.XmlNode nodeB)
        {
            // Compare current nodes (attributes and values)
            if (nodeA.Name != nodeB.Name)
                return false;
            string valA = nodeA.Value;
            string valB = nodeB.Value;
            // Two null values pass and a single null fails; otherwise the values must match after
            // Trim, so " 5 " equals "5".
            if (valA == null || valB == null)
            {
                if (valA != null || valB != null)
                    return false;
            }
            else if (!valA.Trim().Equals(valB.Trim()))
            {
                return false;
            }

            System.Xml.XmlAttributeCollection attribsA = nodeA.Attributes;
            System.Xml.XmlAttributeCollection attribsB = nodeB.Attributes;
            if (attribsA == null || attribsB == null)
            {
                if (attribsA != null || attribsB != null)
                    return false;
            }
            else
            {
                if (attribsA.Count != attribsB.Count)
                {
                    return false;
                }
                // Attributes are looked up by name, so their order is ignored, but their values
                // must match exactly, without trimming.
                for (int attribsCounter = 0; attribsCounter < attribsA.Count; attribsCounter++)
                {
                    string attributeName = attribsA[attribsCounter].Name;
                    if (attribsB[attributeName] == null)
                    {
                        return false;
                    }
                    if (!attribsB[attributeName].Value.Equals(attribsA[attributeName].Value))
                    {
                        return false;
                    }
                }
            }

            // Compare child nodes
            System.Xml.XmlNodeList childNodesA = nodeA.ChildNodes;
            System.Xml.XmlNodeList childNodesB = nodeB.ChildNodes;
            if (childNodesA.Count != childNodesB.Count)
            {
                return false;
            }
            // ChildNodes is live, so each RemoveChild shrinks both lists; the loop ends when A is
            // empty, and the equal starting counts leave B empty too.
            while (childNodesA.Count > 0)
            {
                bool found = false;
                for (int childCounterB = 0; childCounterB < childNodesB.Count; childCounterB++)
                {
                    // Clones are compared so that removals made inside a failed trial touch only
                    // the copies, not the real trees that later trials still need.
                    if (nodesAreEqualNoOrder(childNodesA[0].CloneNode(true), childNodesB[childCounterB].CloneNode(true)))
                    {
                        found = true;
                        childNodesA[0].ParentNode.RemoveChild(childNodesA[0]);
                        childNodesB[childCounterB].ParentNode.RemoveChild(childNodesB[childCounterB]);
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }
            return true;
        }

        public static System.Xml.XmlDocument ToXmlDocument(this System.Xml.Linq.XDocument xDocument)
        {
            var xmlDocument = new System.Xml.XmlDocument();
            using (var xmlReader = xDocument.CreateReader())
            {
                xmlDocument.Load(xmlReader);
            }
            return xmlDocument;
        }

        public static System.Xml.Linq.XDocument ToXDocument(this System.Xml.XmlDocument xmlDocument)
        {
            using (var nodeReader = new System.Xml.XmlNodeReader(xmlDocument))
            {
                // MoveToContent skips comments and processing instructions ahead of the root
                // element, so they are not carried into the XDocument.
                nodeReader.MoveToContent();
                return System.Xml.Linq.XDocument.Load(nodeReader);
            }
        }
    }


}
