/*
 * Builds the closing step of an autotest. Its name always comes from the Footer resource, even
 * when loaded from XML, and by default it cannot be dragged. ToXML nests each command's XML,
 * indexed by position, under the Footer element. ToUBasicCode emits a label with step -2 followed
 * by each command's code. DeepCopy round-trips through XML.
 */
using Manager.Database.Autotests;
using Manager.Util;
using ResourceDealer;
using System;
using System.Text;
using System.Xml.Linq;

namespace Manager.Database.Autotests
{
    [Serializable]
	public class FooterStep : Step
	{
		public FooterStep(Autotest item, bool allowdrag = false) : base(true)
		{
			Name = ResourceDealer.Properties.Resources.Footer;
			AllowDrag = allowdrag;
			iAutotestItem = item;
		}

		public FooterStep(Autotest item, XElement xElement) : base(item, xElement)
		{
			Name = ResourceDealer.Properties.Resources.Footer;
			AllowDrag = false;
			iAutotestItem = item;
		}

		public override XElement ToXML(int index)
		{
			XElement xFooter = new XElement(MStructure.AT_Footer.StringValue, "");
			xFooter.SetElementValue(MStructure.AT_Name.StringValue, Name);

			XElement xEndElement = new XElement(MStructure.AT_Commands.StringValue, "");
			for (int i = 0; i < Commands.Count; i++)
			{
				xEndElement.Add(Commands[i].ToXML(i));
			}
			xFooter.Add(xEndElement);
			return xFooter;
		}

		public override string ToUBasicCode(int stepIndex)
		{
			StringBuilder sbBasic = new StringBuilder();
			sbBasic.AppendLine(":AT_Footer\r\nset_step -2\r\n");
			for (int i = 0; i < Commands.Count; i++)
			{
				// Each command's UBasic code is a format string: {0} becomes the command's
				// position and {1} the step index. For example, the third command of step 5 gets 2
				// and 5.
				sbBasic.AppendLine(string.Format(Commands[i].UBasicCode, i, stepIndex));
			}
			return sbBasic.ToString();
		}

		public override IATStep DeepCopy()
		{
			// The copy is re-parsed from a serialized copy at index 0, so only what ToXML writes
			// survives.
			return new FooterStep(IAutotestItem as Autotest, new XElement(ToXML(0)));
		}
	}
}
