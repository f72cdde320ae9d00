using System;
using System.Linq;
using System.Windows.Forms;
using Manager.ReportWizard;
using Reports;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The report selection and the report pages take their controls' places and sizes from their
    /// .resx: each control the designer names gets a size of its own and a spot of its own inside
    /// its parent (a control left without layout stays 1×1 or at its default size at the top left).
    /// </summary>
    public class ReportLayoutTests
    {
        [Fact]
        public void SelectionAndPagesPlaceEachControlOnItsOwnSpot()
        {
            _ = ReportCatalogue.IntLayer;
            ReportCatalogue.PluginsBesideHost();
            var pages = new ReportPluginManager().ReportPlugins.SelectMany(p => p.GetType().Assembly.GetTypes())
                .Where(t => new[] { "EETR_PRO_2", "EETR_FD_2", "MACHINE_2" }.Contains(t.Name)).ToList();
            Assert.Equal(3, pages.Count);
            foreach (var screen in new Control[] { new MlReportSelection() }.Concat(pages.Select(t => (Control)Activator.CreateInstance(t))))
                using (screen)
                    Placed(screen);
        }

        private static void Placed(Control parent)
        {
            var named = parent.Controls.Cast<Control>().Where(c => !string.IsNullOrEmpty(c.Name) && !(c is DevExpress.XtraBars.BarDockControl)).ToList();
            foreach (var c in named)
            {
                Assert.True(c.Width > 1 && c.Height > 1 && new System.Drawing.Rectangle(System.Drawing.Point.Empty, parent.Size).Contains(c.Bounds), $"{parent.Name}.{c.Name} at {c.Bounds}");
                Assert.True(named.Count(k => k.Bounds == c.Bounds) == 1, $"{parent.Name}.{c.Name} shares {c.Bounds}");
                Placed(c);
            }
        }
    }
}
