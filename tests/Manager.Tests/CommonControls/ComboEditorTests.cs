/*
 * Hides one attribute of a CComboBoxEdit and then shows it again, checking by item names that the
 * editor's items drop it and then regain it in the order of CaptionNamePairColl.
 */
using System.Collections.Generic;
using System.Linq;
using Manager.Controls.Editor;
using Manager.Util;
using Xunit;

namespace Manager.Tests.CommonControls
{
    public class ComboEditorTests
    {
        [Fact]
        public void AHiddenAttributeLeavesTheListAndComesBackInItsPlace()
        {
            using (var combo = new CComboBoxEdit())
            {
                combo.CaptionNamePairColl = new List<CaptionNamePair> { new CaptionNamePair("Type A", "A"), new CaptionNamePair("Type B", "B"), new CaptionNamePair("Type C", "C") };

                // The attribute is picked by its name, "B", not by its caption.
                combo.SetAttributeVisible("B", false);
                Assert.Equal(new[] { "A", "C" }, combo.Properties.Items.Cast<CaptionNamePair>().Select(x => x.Name));

                // B must come back between A and C, not at the end.
                combo.SetAttributeVisible("B", true);
                Assert.Equal(new[] { "A", "B", "C" }, combo.Properties.Items.Cast<CaptionNamePair>().Select(x => x.Name));
            }
        }
    }
}
