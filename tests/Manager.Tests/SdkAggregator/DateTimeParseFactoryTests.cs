/*
 * Checks ParseDateTimeExact on several text forms. 05.07.2020 is read day first as 5 July, while
 * 07.31.2020, where 31 cannot be a month, is read as 31 July. Text in no accepted form, or null,
 * gives 1 January 1800.
 */
using System;
using Ion.Sdk.Shared;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class DateTimeParseFactoryTests
    {
        [Theory]
        [InlineData("05.07.2020", 2020, 7, 5)]
        [InlineData("07.31.2020 11:59:59", 2020, 7, 31)]
        [InlineData("2020-07-31T11:59:59", 2020, 7, 31)]
        [InlineData("Jul.31, 2020", 2020, 7, 31)]
        [InlineData("05.1.2020", 2020, 1, 5)]
        [InlineData("31 July 2020", 1800, 1, 1)]
        [InlineData(null, 1800, 1, 1)]
        public void DayFirstFormatsWinAndUnknownTextGivesTheNoDateValue(string text, int year, int month, int day)
        {
            Assert.Equal(new DateTime(year, month, day), DateTimeParseFactory.ParseDateTimeExact(text).Date);
        }
    }
}
