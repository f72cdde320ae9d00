/*
 * Builds each dialog, shows it and lets its layout run, then walks its control tree recursively.
 * At each level it checks that every visible, named child has a size, fits inside its parent's
 * client area and overlaps none of its visible, named siblings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AppUtility.Licenses;
using IxvoTro.BaseStructures;
using Manager.Communication;
using Manager.Controls;
using Manager.Forms;
using Manager.Main.Communication;
using Xunit;

namespace Manager.Tests.CommonControls
{
    public class DialogLayoutTests
    {
        /// <summary>
        /// The dialogs as the program opens them: each control the designer places (through the
        /// .resx) has a size, lies inside its parent and covers none of its shown siblings.
        /// </summary>
        [Fact]
        public void EveryControlOfTheDialogsHasItsOwnPlace()
        {
            // Factories rather than instances, so each form is created inside the loop's using and
            // disposed right after its check.
            var dialogs = new Func<Form>[]
            {
                () => new CommunicationDialog(new ReadInstrumentDataSequence("Read instrument info")),
                () => new InstrumentInfoForm(new StructureInstrument { SerialNumber = "20190001" }),
                () => new DateFilterFormEx(),
                () =>
                {
                    var form = new SelectSwSetWizardForm();
                    // The wizard gets an empty feature set list before it is shown.
                    form.SwSetControl.FeatureSetList = new FeatureSet[0];
                    return form;
                },
            };
            foreach (var make in dialogs)
                using (var form = make())
                {
                    form.Show();
                    // Pumps pending messages so layout has run before any bounds are read.
                    Application.DoEvents();
                    AssertPlaced(form);
                }
        }

        private static void AssertPlaced(Control parent)
        {
            // Unnamed or hidden controls are left out, both as subjects and as siblings that could
            // overlap.
            var shown = parent.Controls.Cast<Control>().Where(c => c.Visible && !string.IsNullOrEmpty(c.Name)).ToList();
            foreach (var control in shown)
            {
                var where = parent.Name + "." + control.Name + " " + control.Bounds;
                // Bounds are in the parent's client coordinates, hence the comparison with
                // ClientRectangle. A 1-pixel-wide control fails.
                Assert.True(control.Width > 1 && control.Height > 1 && parent.ClientRectangle.Contains(control.Bounds), where);
                // Touching edges are not overlap: (0,0,10,10) and (10,0,10,10) do not intersect.
                Assert.False(shown.Any(other => other != control && other.Bounds.IntersectsWith(control.Bounds)), where);
                AssertPlaced(control);
            }
        }
    }
}
