/*
 * With an EU Basic and an EU Pro set offered and Pro checked, the licence key decides whether Next
 * is allowed. A wrong key blocks it while an empty key allows it, and in both cases the selected
 * type stays Basic.
 */
using System.Linq;
using AppUtility.Licenses;
using IxvoTro.BaseStructures;
using Manager.Controls;
using Xunit;
using static AppUtility.Licenses.FeatureSetEnums;

namespace Manager.Tests.CommonControls
{
    public class SwSetSelectionTests
    {
        [Theory]
        [InlineData("1234-5678", false)]
        [InlineData("", true)]
        public void AWrongProKeyKeepsTheBasicSetsAndBlocksNext(string key, bool allowNext)
        {
            using (var control = new SelectSwSetControl())
            {
                // The instrument is set before the feature sets, which is the order these
                // assignments follow.
                control.Instrument = new StructureInstrument { SerialNumber = "20190001" };
                control.FeatureSetList = new[] { new FeatureSet(FeatureSetProfil.EU, FeatureSetType.Basic), new FeatureSet(FeatureSetProfil.EU, FeatureSetType.Pro) };
                control.HaveProCheckEdit.Checked = true;

                // Entering the key is the only change between the two cases.
                control.LicenseKeyEditor.EditValue = key;

                Assert.Equal(allowNext, control.AllowNext);
                Assert.Equal(FeatureSetType.Basic, control.GeFeatureSetType());
            }
        }
    }
}
