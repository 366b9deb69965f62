using Xunit;

namespace Game.Tests
{
    public class StartJobTests
    {
        [Fact]
        public void J01_LaunchLoadsAndShowsTheLoginScene()
        {
            var output = PlayerRun.Run("--offline --no-update-patch", "wait 2\nshow\n");
            Assert.Contains("LoginUIScene", output);
            Assert.Contains("Button_login", output);
        }
    }
}
