/*
 * Runs the uBasic Interpreter over short scripts and checks the values, statuses and log lines
 * they leave behind. Most tests use Members, an in-memory implementation of the interpreter's
 * callback interfaces backed by dictionaries. One test instead uses
 * BasicImplementationMvvCollection over the view data for measurement 12. The error cases check
 * that each message begins with the number of the failing line.
 */
using System;
using System.Collections.Generic;
using basic.Interface;
using Manager.Database.uBasic;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class FormulaScriptTests
    {
        /// <summary>
        /// Members are plain values by name; compare answers 1 or 2 on numbers, as the view data does.
        /// </summary>
        private class Members : BasicInterlayerInterface, PrintInterface
        {
            public Dictionary<string, string> Values = new Dictionary<string, string>();
            public Dictionary<string, int> Statuses = new Dictionary<string, int>();
            public List<string> Log = new List<string>();
            public bool IsGlobalStatusSet { get; set; }

            public int fid() { return 7; }
            public int instrument() { return 0; }
            /// <summary>
            /// Returns null when member1 is unknown. member2 is read as a quoted literal when it
            /// starts with ', otherwise as a member's value, otherwise parsed as written. Any
            /// operator other than &lt; or &gt; means equality. The answer is 1 for true and 2 for
            /// false, so R1 12 &gt; L1 10 gives 1.
            /// </summary>
            public int? compare(string member1, string @operator, string member2)
            {
                if (!Values.ContainsKey(member1)) return null;
                int a = int.Parse(Values[member1]);
                int b = member2.StartsWith("'") ? int.Parse(member2.Trim('\'')) : int.Parse(Values.ContainsKey(member2) ? Values[member2] : member2);
                bool r = @operator == "<" ? a < b : @operator == ">" ? a > b : a == b;
                return r ? 1 : 2;
            }
            public int compare_percent(string member1, string memberPercent, string memberNominal) { return 0; }
            public int ComparePercentLoHi(string member1, string memberPercentLo, string memberPercentHi, string memberNominal) { return 0; }
            public void member_attribute_set_avaliable(string member, string attribute) { }
            public void member_attribute_set_not_avaliable(string member, string attribute) { }
            public void set_avaliable(string member) { Log.Add("on " + member); }
            public void set_not_avaliable(string member) { Log.Add("off " + member); }
            /// <summary>
            /// Copies another member's value when member2 names one; otherwise it stores member2
            /// with its quotes trimmed, so 'ok becomes ok.
            /// </summary>
            public void member_set(string member1, string member2) { Values[member1] = Values.ContainsKey(member2) ? Values[member2] : member2.Trim('\''); }
            public void TableValue(string tabelaMember, string currentMember, string timeMember, string memberTo) { }
            public void global_status_set(int s) { IsGlobalStatusSet = true; Statuses["global"] = s; }
            public void result_status_set(string member, int s) { Statuses[member] = s; }
            public int result_status_get(string member) { return Statuses.ContainsKey(member) ? Statuses[member] : 0; }
            public void multiply(string memberTo, string member1, string member2) { }
            public void divide(string memberTo, string member1, string member2) { }
            public void ResultLimitLink(string memberResult, string memberLimit) { }
            public void ResultLimitUnLink(string memberResult, string memberLimit) { }
            public void hard_coded_repair_rV() { }
            /// <summary>
            /// Print output reaches Log through this method, as the sum 20 entry expected in the
            /// first test shows.
            /// </summary>
            public void ERROR_LOG(string msg) { Log.Add(msg); }
        }

        [Fact]
        public void ScriptComparesSetsBranchesAndLoops()
        {
            var m = new Members();
            m.Values["R1"] = "12";
            m.Values["L1"] = "10";
            // Trace: 12 > 10 gives a = 1, so gosub failed logs off P1 and returns, skipping
            // member_set. The loop adds 2+4+6+8 = 20. The status of R1 is 1, so goto done is
            // skipped, and global status 2 is set before end, which stops ahead of :done.
            string script = @"
rem limit check of R1
a = compare(""R1"", "">"", ""L1"")
result_status_set ""R1"", a
if a = 1 then gosub failed else member_set ""S1"" ""'ok""
n = 0
for i = 1 to 4
  n = n + i * 2
next i
print ""sum "", n
if result_status_get(""R1"") <> 1 then goto done
global_status_set 2
end
:failed
set_not_avaliable ""P1""
return
:done
global_status_set 9";

            new Interpreter().Interpret(script, false, m);

            Assert.Equal(1, m.Statuses["R1"]);
            Assert.Equal(2, m.Statuses["global"]);
            Assert.True(m.IsGlobalStatusSet);
            Assert.False(m.Values.ContainsKey("S1"));
            Assert.Equal(new[] { "off P1", "sum 20" }, m.Log);
        }

        [Theory]
        [InlineData("10 a = 5\r\n20 if a > 3 then 40\r\n30 member_set \"S1\" \"'low\"\r\n40 member_set \"S2\" a", "S2", "+5")]
        [InlineData("a = compare \"R9\" \"=\" \"'1\"\r\nmember_set \"S1\" -a + 3", "S1", "+3")]
        [InlineData("for i = 10 to 1 step -3\r\nnext i\r\nmember_set \"S1\" i", "S1", "-2")]
        public void NumbersAndJumps(string script, string member, string expected)
        {
            var m = new Members();
            new Interpreter().Interpret(script, false, m);
            Assert.Equal(expected, m.Values[member]);
        }

        [Fact]
        public void MultiplyOfTwoNumbersWithoutUnitGivesTheirProduct()
        {
            // Catalogues.IntLayer is touched before the view data for measurement 12 and region 1
            // with mask 2 is built.
            Assert.NotNull(Catalogues.IntLayer);
            var members = new BasicImplementationMvvCollection(new Manager.Database.GUIDataHelper.ObjectFunctionViewData(12, new global::InterLayer.BaseClasses.Regions.SimpleRegion(1, 2L)));
            members.Sockets["S1"] = "2";

            // Socket S1 holds 2 and the literal 3 is quoted, so S2 must read 6.
            new Interpreter().Interpret("multiply \"S2\" \"S1\" \"'3\"", false, members);

            Assert.Equal("6", members.Sockets["S2"]?.ToString());
        }

        [Theory]
        [InlineData("a = 1\r\ngoto nowhere", "Line 2")]
        [InlineData("a = 1\r\n\r\nb = a / 0", "Line 3")]
        [InlineData("set_avaliable", "Line 1")]
        [InlineData("x = set_avaliable(\"P1\")", "Line 1")]
        [InlineData("a = 1\r\nreturn", "Line 2")]
        [InlineData("unknown_call \"P1\"", "Line 1")]
        public void ErrorsNameTheLine(string script, string line)
        {
            var ex = Assert.Throws<Exception>(() => new Interpreter().Interpret(script, false, new Members()));
            Assert.StartsWith(line + " ", ex.Message);
        }
    }
}
