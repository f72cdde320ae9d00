/*
 * Checks NaturalStringComparer on four pairs: embedded numbers compare by value (2 before 10),
 * case is ignored, a letter after an equal number breaks the tie, and a bare prefix sorts first.
 */
using System;
using Manager.Database.GUIDataHelper;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class NaturalOrderTests
    {
        [Theory]
        [InlineData("Item2", "Item10", -1)]
        [InlineData("item2", "Item2", 0)]
        [InlineData("Room 10b", "Room 10a", 1)]
        [InlineData("Room", "Room 1", -1)]
        public void NamesCompareByTheirNumbers(string first, string second, int expected)
        {
            // Math.Sign folds any magnitude to -1, 0 or 1, so each row fixes only the direction.
            Assert.Equal(expected, Math.Sign(new NaturalStringComparer().Compare(first, second)));
        }
    }
}
