using Manager.AppUtility;
using Xunit;

namespace Manager.Tests.MainWindow
{
    public class StartupTests
    {
        [Theory]
        [InlineData(true, ThreeStateStatus.Success)]
        [InlineData(false, ThreeStateStatus.Failure)]
        public void OutcomeOfAStepMapsToTheThreeStateStatus(bool success, ThreeStateStatus expected)
        {
            Assert.Equal(expected, Main.Common.GetThreeStateStatus(success));
        }
    }
}
