/*
 * Holds one numbered list of strings for one culture, taken either from a Parameter XML element or
 * from strings given by the caller. IsModified records whether the bound Values list changed after
 * construction. Both constructors fill Values before subscribing to ListChanged, so loading never
 * counts as a change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Common.Attributes;
using ResourceDealer.Properties;

namespace Manager.Database
{
    public class CListParameter
    {
        private XElement listParameter;

        public CListParameter(XElement listParameter)
        {
            this.listParameter = listParameter;
            IsModified = false;
            // Id must be present and be an integer: a missing attribute or text like "12a" makes
            // construction throw.
            ParameterId = int.Parse(listParameter.Attribute(Util.MStructure.Id.StringValue).Value);
            if (listParameter.Attribute(Util.MStructure.Culture.StringValue) == null)
            {
                // With no culture attribute the list is treated as English.
                Culture = CultureInfo.GetCultureInfo("en");
            }
            else
            {
                Culture = new CultureInfo(listParameter.Attribute(Util.MStructure.Culture.StringValue).Value);
            }
            Values = new BindingList<StringValue>();
            // Descendants searches every depth, so nested Value elements are collected too, in
            // document order.
            foreach (var item in (from x in listParameter.Descendants(Util.MStructure.Value.StringValue)
                                  select x.Value))
            {
                Values.Add(new StringValue(item));
            }
            // An added, edited or removed value marks the list for saving.
            Values.ListChanged += (sender, e) => IsModified = true;
        }
        public CListParameter(int ParameterId, IEnumerable<string> stringValues, CultureInfo culture)
        {
            IsModified = false;
            this.ParameterId = ParameterId;
            this.Culture = culture;
            Values = new BindingList<StringValue>();
            foreach (var item in stringValues)
            {
                Values.Add(new StringValue(item));
            }
            Values.ListChanged += (sender, e) => IsModified = true;
        }



        public int ParameterId { get; set; }

        public BindingList<StringValue> Values { get; set; }

        public bool IsModified { get; set; }


        public CultureInfo Culture { get; set; }
    }
}
