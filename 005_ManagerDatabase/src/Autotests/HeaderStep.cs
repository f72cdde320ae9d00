/*
 * Builds the opening step of an autotest, which also holds a description and an optional image.
 * When loaded from XML, it keeps the source element and later updates that same element in ToXML,
 * so children it does not know about are preserved. ToUBasicCode emits a label with step -1
 * followed by each command's formatted code, in the same way as the footer.
 */
using Common;
using Manager.Util;
using ResourceDealer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml.Linq;
using Image = System.Drawing.Image;

namespace Manager.Database.Autotests
{
	[Serializable]
	public class HeaderStep : Step
	{
		#region Properties

		public string Description { get; set; }

		public ImageName Image { get; set; }

		#endregion Properties

		#region Constructors

		public HeaderStep(Autotest autotest, bool allowdrag = false) : base(true)
		{
			Name = ResourceDealer.Properties.Resources.NewAutotest;
			AllowDrag = allowdrag;
			iAutotestItem = autotest;
		}

		/// <summary>
		/// Calls the non-XML base constructor and parses the element itself, keeping it in XML for
		/// later writes.
		/// </summary>
		public HeaderStep(Autotest autotest, XElement xElement) : base(autotest, true)
		{
			XML = xElement;
			Name = ParseHeaderNameXml(xElement);
			if (xElement.Element(MStructure.AT_Description.StringValue) != null)
				Description = xElement.Element(MStructure.AT_Description.StringValue).Value;
			if (xElement.Element(MStructure.AT_Image.StringValue) != null)
			{
				// An empty file name gives an ImageName with no bitmap. Otherwise the bitmap is
				// read from the template's file archive. Any failure is swallowed, which can leave
				// Image set without a bitmap or file name.
				try
				{
					Image = new Common.ImageName();
					if (!string.IsNullOrEmpty(xElement.Element(MStructure.AT_Image.StringValue).Value))
						Image.Image = new System.Drawing.Bitmap(IAutotestItem.AutotestTemplate.FileArchiveInfo.GetStream(xElement.Element(MStructure.AT_Image.StringValue).Value));
					Image.ImageFileName = xElement.Element(MStructure.AT_Image.StringValue).Value;
				}
				catch { }
			}
			Commands.AddRange(xElement.Element(MStructure.AT_Commands.StringValue));
		}

		#endregion Constructors

		public static string ParseHeaderNameXml(XElement xElement)
		{
			return xElement.Element(MStructure.Name.StringValue).Value;
		}

		#region Methods

		public override XElement ToXML(int index)
		{
			// Writes into the retained element. A null Description removes its child element, and
			// a null Image leaves any existing image element untouched.
			XElement xHeader = XML ?? new XElement(MStructure.AT_Header.StringValue, "");
			xHeader.SetElementValue(MStructure.AT_Name.StringValue, Name);
			xHeader.SetElementValue(MStructure.AT_Description.StringValue, Description);
			if (Image != null)
				xHeader.SetElementValue(MStructure.AT_Image.StringValue, Image.ImageFileName);

			XElement xEndElement = new XElement(MStructure.AT_Commands.StringValue, "");
			for (int i = 0; i < Commands.Count; i++)
			{
				xEndElement.Add(Commands[i].ToXML(i));
			}

			// The old commands element is replaced rather than added to, so repeated calls do not
			// duplicate commands.
			XElement temp = xHeader.Element(MStructure.AT_Commands.StringValue);
			if (temp != null)
				temp.ReplaceWith(xEndElement);
			else
				xHeader.Add(xEndElement);

			return xHeader;
		}

		public override string ToUBasicCode(int stepIndex)
		{
			StringBuilder sbBasic = new StringBuilder();
			sbBasic.AppendLine(":AT_Header\r\nset_step -1");
			for (int i = 0; i < Commands.Count; i++)
			{
				sbBasic.AppendLine(string.Format(Commands[i].UBasicCode, i, stepIndex));
			}

			return sbBasic.ToString();
		}

		#endregion Methods

		public override IATStep DeepCopy()
		{
			// new XElement deep-copies the serialized header, so the copy does not share the
			// original's retained element.
			return new HeaderStep(IAutotestItem as Autotest, new XElement(ToXML(0)));
		}
	}
}
