using Xunit;

namespace LMSXChange.Tests
{
    public class FrameTests
    {
        [Fact]
        public void TestRunnerRuns() => Assert.True(true);
    }
}
