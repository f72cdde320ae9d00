/*
 * Checks the debug text export of a structure object tree. Each object gets an SO line with its id
 * as four digits, then a line for each parameter that has a value. A child also gets a line naming
 * its parent's id. The parent's lines come before the child's, and the parameter with a null value
 * gives no line.
 */
using System.Text;
using Ion.Sdk.Ici.Data.Common;
using Ion.Sdk.Ici.Data.StructureObjects;
using IxvoTro.StructureTranslator.DebugTxtExporter;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class DebugTxtExportTests
    {
        [Fact]
        public void TreeIsWrittenParentFirstWithValuedParametersOnly()
        {
            var parent = new IciStructureObject(7, "GUID-PARENT");
            parent.Parameters.Add(new IciBaseParameterWithGeneralValue(5, "Drill"));
            parent.Parameters.Add(new IciBaseParameterWithGeneralValue(3, null));
            var child = new IciStructureObject(8, "GUID-CHILD") { Parent = parent };
            parent.Children.Add(child);

            var builder = new StringBuilder();
            // The lines are split on both CR and LF, so the check does not depend on the newline
            // style.
            new DebugTxtExporter().ExportToTxtAsync(new[] { parent }, builder).Wait();

            Assert.Equal(new[] { "SO[Id=0007]", "SO[Id=0007].SP[Id=0005].V=[Drill]", "SO[Id=0008]", "SO[Id=0008].Parent[Id=0007]" },
                builder.ToString().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
