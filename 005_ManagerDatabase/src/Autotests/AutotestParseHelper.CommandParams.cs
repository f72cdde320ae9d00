using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database.Autotests
{
    public static class AutotestParseHelper
    {
        public static List<string> GetImagePathList(XElement xAT)
        {
            List<string> imagePathList = new List<string>();
            // Takes the text of every image element at any depth, including empty strings.
            imagePathList.AddRange(xAT.Descendants(MStructure.AT_Image.StringValue).Select(x => x.Value));

            //picture in params
            //piximage comes through redirect
            //search for another place where we may take the picture from
            imagePathList.AddRange(xAT.Descendants(MStructure.AT_CommandParameter.StringValue)
                .Where((x) => x.Attribute(MStructure.Id.StringValue)?.Value == "3")
                .Select(y =>
                y.Element(MStructure.Value.StringValue)?.Value));

            //end of piximage comes through redirect fix

            return imagePathList;
        }
    }
}
