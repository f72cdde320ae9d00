/*
 * A list of users that serializes to one collection element holding each user's ToXML output in
 * list order; XmlElement is not used by it.
 */
using Manager.Util;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Manager.Database.GUIDataHelper
{
    public class Users : List<UserData>
    {
        public XElement XmlElement { get; set; }

        internal XElement ToXML()
        {
            XElement val = new XElement(MStructure.UserDataCol.ToString());
            foreach (UserData item in this)
            {
                val.Add(item.ToXML());
            }
            return val;
        }
    }
}
