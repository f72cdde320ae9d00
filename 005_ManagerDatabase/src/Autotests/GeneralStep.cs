/*
 * Builds an ordinary step that can be dragged by default. It is created either empty or from XML
 * through the base step constructor. DeepCopy serializes the step at its own Index and parses the
 * result into a new GeneralStep for the same autotest.
 */
using Manager.AppUtility;
using Manager.Database.Autotests;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.Autotests
{
    [System.Serializable]
    public class GeneralStep : Step
    {
        public GeneralStep(Autotest item, bool allowdrag = true) : base(true)
        {
            AllowDrag = allowdrag;
            iAutotestItem = item;
        }

        public GeneralStep(XElement xElement, Autotest item) : base(item, xElement)
        {

        }

        public override IATStep DeepCopy()
        {
            return new GeneralStep(new XElement(ToXML(this.Index)), IAutotestItem as Autotest);
        }
    }
}
