/*
 * Drives the game through GameRun with scripted input and checks both the printed panel blocks and
 * the save folder. One test follows the start chain from logo to main panel. The other runs twice
 * on one save folder to show that the second run reads back what the first one earned.
 */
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
            // The three shows split the start: one at 0.5 s for the logo, one 3.5 s later for the
            // sign-in panel with its guest button, and one 4 s after the guest click for the main
            // panel.
            string output = GameRun.Run(save, "wait 0.5\nshow\nwait 3.5\nshow\nclick m_BtnGuest\nwait 4\nshow\n");
            foreach (var node in new[] { "InitEnvironmentNode", "LoadTableNode", "InitModuleNode", "LoginNode" })
            { Assert.Contains("ExecuteNode:" + node, output); }
            Assert.Contains("== LogoPanel", output);
            Assert.Contains("[m_BtnGuest]", GameRun.Panel(output, "SigninPanel"));
            Assert.Contains("[m_BtnMoney]", GameRun.Panel(output, "MainGamePanel"));
            Assert.True(File.Exists(Path.Combine(save, "GameData.json")));
        }

        /// <summary>A first scratch of the first card (tips pop closed first).</summary>
        public const string ScratchFirstCard = GameRun.OpenList + "click m_BtnStart\nwait 2\n"
            + "click CommonPopPanel/m_BtnClose\nwait 1\ndrag ScratchUp\ndrag ScratchUp\ndrag ScratchDown\ndrag ScratchDown\nwait 3\n";

        // Job 18: what one run earns (cash, a statement, a card used) is there after a restart.
        [Fact]
        public void BalancesStatementsAndItemsComeBack()
        {
            string save = GameRun.NewSave();
            // The first run scratches the first card once.
            string first = GameRun.Run(save, GameRun.ToMain + "wait 2\nshow\n" + ScratchFirstCard + "show\n");
            Assert.Contains("text: 13", GameRun.Panel(first, "GamingPanel"));
            // Index 2 of the BottomInfoPanel block is the cash line, 0.5 after that one scratch.
            Assert.Equal("text: 0.5", GameRun.Panel(first, "BottomInfoPanel")[2]);

            // The second run reuses the save folder and scratches nothing, so the 13 on the list,
            // the 0.5 cash and the record can only come from what the first run saved.
            string second = GameRun.Run(save, GameRun.ToMain + "show\nclick m_BtnScratch\nwait 2\nshow\nclick GamingPanel/m_BtnMainMenu\nwait 1\nclick m_BtnAccount\nwait 2\nshow\n");
            Assert.Equal("text: 0.5", GameRun.Panel(second, "BottomInfoPanel")[2]);
            Assert.Contains("text: 13", GameRun.Panel(second, "GamingPanel"));
            // The record panel shows the scratch's statement with two decimals.
            Assert.Contains("text: 0.50", GameRun.Panel(second, "RecordPanel"));
        }
    }
}
