using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class StartAndSaveTests
    {
        // Job 1: the start chain, logo, sign-in, guest play through LoadingPanel to MainGamePanel.
        [Fact]
        public void GuestPlayReachesMainGamePanel()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, "wait 0.5\nshow\nwait 3.5\nshow\nclick m_BtnGuest\nwait 4\nshow\n");
            foreach (var node in new[] { "InitEnvironmentNode", "LoadTableNode", "InitModuleNode", "LoginNode" })
            { Assert.Contains("ExecuteNode:" + node, output); }
            Assert.Contains("== LogoPanel", output);
            Assert.Contains("[m_BtnGuest]", GameRun.Panel(output, "SigninPanel"));
            Assert.Contains("[m_BtnMoney]", GameRun.Panel(output, "MainGamePanel"));
            Assert.True(File.Exists(Path.Combine(save, "GameData.json")));
        }
    }
}
