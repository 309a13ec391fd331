using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 2 to 5: taps on the main screen, the target reward, the card list, scratching a card.</summary>
    public class MainScreenTests
    {
        private static JsonElement Saved(string save)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(save, "GameData.json"))).RootElement;
        }

        private static string Taps(int n, string button = "m_BtnMoney")
        {
            return string.Concat(Enumerable.Repeat("click " + button + "\n", n));
        }

        // The text right after a button in a panel's show block (MainGamePanel: card count after m_BtnAccount).
        private static string After(string[] panel, string button)
        {
            return panel[Array.IndexOf(panel, "[" + button + "]") + 1];
        }

        // The centre item's place and the item count, shown just before the start button.
        private static string[] Centre(string[] gaming)
        {
            int i = Array.IndexOf(gaming, "[m_BtnStart]");
            return new[] { gaming[i - 2], gaming[i - 1] };
        }

        // Job 2: each tap adds a click and lowers the target (3000 for reward 1); tap 20 starts the
        // cooldown of TDClickEdge row 1 (every 20 clicks below 200, 0.05 x 600 s), a tap in it opens EarnMorePanel.
        [Fact]
        public void TapsCountAndCoolDown()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, GameRun.ToMain + Taps(20) + "click m_BtnMoney\nwait 1\nshow\npause\n");
            string[] main = GameRun.Panel(output, "MainGamePanel");
            Assert.Contains("text: 2,980", main);
            Assert.Contains(main, l => l == "text: 00:29" || l == "text: 00:28");
            Assert.Contains("[m_BtnWheel]", GameRun.Panel(output, "EarnMorePanel"));
            JsonElement data = Saved(save);
            Assert.Equal(20, data.GetProperty("m_ClickCount").GetInt32());
            Assert.NotEqual("0", data.GetProperty("nextMoneyTime").GetString());
        }

        // Job 2, the 8% drop: a player past 20000 clicks cools down only every 300 clicks, so 98 taps
        // run free; every drop adds an ItemBannerBig to the saved list, the open card list and the card count.
        [Fact]
        public void DropsAddScratchCards()
        {
            string save = GameRun.NewSave();
            File.WriteAllText(Path.Combine(save, "GameData.json"), "{\"m_ClickCount\":20001,\"m_ClickRewardID\":12}");
            string output = GameRun.Run(save, GameRun.ToList + Taps(98, "MainGamePanel/m_BtnMoney") + "wait 1\nshow\npause\n");
            JsonElement data = Saved(save);
            Assert.Equal(20099, data.GetProperty("m_ClickCount").GetInt32());
            Assert.Equal("0", data.GetProperty("nextMoneyTime").GetString());
            int cards = data.GetProperty("m_ItemContentDate").GetProperty("m_LstItemContent")[0].EnumerateArray()
                .Count(i => i.GetProperty("m_byteShowStyle").GetInt32() == 2);
            Assert.True(cards > 1, "no drop in 98 taps");
            Assert.Equal("text: " + cards, After(GameRun.Panel(output, "MainGamePanel"), "m_BtnAccount"));
            Assert.Contains(GameRun.Panel(output, "MainGamePanel"), l => l.StartsWith("text: 5.02% opened"));
            Assert.Equal(13 + cards, GameRun.Panel(output, "GamingPanel").Count(l => l.StartsWith("[Item")));
        }

        // Job 3: a non-organic player (the attribution the reward button needs) whose target is
        // reward 3 (12000 clicks) picks reward 1 (3000, $5) in the clicks tab; it shows and survives a restart.
        [Fact]
        public void ChosenTargetShowsAndIsSaved()
        {
            string save = GameRun.NewSave();
            File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), "{\"AppsFlyerAttr\":\"non-organic\"}");
            File.WriteAllText(Path.Combine(save, "GameData.json"), "{\"m_ClickRewardID\":3}");
            string output = GameRun.Run(save, GameRun.ToMain + "click m_BtnReward\nwait 2\nshow\n");
            Assert.Contains("text: 12,000", GameRun.Panel(output, "MainGamePanel"));
            Assert.Contains("[m_BtnCardBg]", GameRun.Panel(output, "RedeemRewardPanel"));

            output = GameRun.Run(save, GameRun.ToMain + "click m_BtnReward\nwait 2\nclick m_BtnCardBg\nwait 1\nshow\npause\n");
            string[] main = GameRun.Panel(output, "MainGamePanel");
            Assert.Contains("text: 3,000", main);
            Assert.Contains("text: $ 5", main);
            Assert.Equal(1, Saved(save).GetProperty("m_ClickRewardID").GetInt32());

            output = GameRun.Run(save, GameRun.ToMain + "show\n");
            Assert.Contains("text: 3,000", GameRun.Panel(output, "MainGamePanel"));
        }

        // Job 4: m_BtnScratch opens the card list in the saved order, the centre item's place and the
        // count show, a drag moves the centre on, and the start button opens the centred card.
        [Fact]
        public void CardListShowsSavedItems()
        {
            string save = GameRun.NewSave();
            string drag = "press 900 960\nmove 800 960\nmove 700 960\nmove 600 960\nmove 500 960\nmove 400 960\nmove 300 960\nmove 299 960\nrelease\nwait 1\n";
            string output = GameRun.Run(save, GameRun.ToList + "show\n" + drag + "show\nclick m_BtnStart\nwait 1\nshow\npause\n");
            string beforeStart = output.Substring(0, output.IndexOf("[Log] [Analytics] Num_Scr_Start", StringComparison.Ordinal));
            string[] list = GameRun.Panel(beforeStart.Substring(0, beforeStart.LastIndexOf("== MainGamePanel", StringComparison.Ordinal)), "GamingPanel");
            string[] expected = Saved(save).GetProperty("m_ItemContentDate").GetProperty("m_LstItemContent")[0].EnumerateArray()
                .Select(i => "[" + (SydaTia.Game.ItemShowStyle)i.GetProperty("m_byteShowStyle").GetInt32() + "]").ToArray();
            Assert.Equal(14, expected.Length);
            Assert.Equal(expected, list.Where(l => l.StartsWith("[Item")).ToArray());
            Assert.Equal(new[] { "text: 1", "text: 14" }, Centre(list));
            Assert.Equal(new[] { "text: 2", "text: 14" }, Centre(GameRun.Panel(beforeStart, "GamingPanel")));
            // The centred second item is ItemBannerSmall, id 7, whose title shows its 5000 tokens.
            Assert.Contains("text: ^ * 5000", GameRun.Panel(output, "ScratchPanel"));

            // A saved item whose id the table lacks is skipped; the items after it are still listed.
            save = GameRun.NewSave();
            File.WriteAllText(Path.Combine(save, "GameData.json"), "{\"m_ItemContentDate\":{\"m_IsContentInit\":true,\"m_LstItemContent\":"
                + "[[{\"ItemId\":99,\"m_byteShowStyle\":2},{\"ItemId\":7,\"m_byteShowStyle\":1},{\"ItemId\":1,\"m_byteShowStyle\":2}],[],[],[]]}}");
            output = GameRun.Run(save, GameRun.ToList + "show\n");
            Assert.DoesNotContain("ArgumentOutOfRangeException", output);
            Assert.Equal(new[] { "text: 1", "text: 2" }, Centre(GameRun.Panel(output, "GamingPanel")));
        }

        // Job 5: the first card opens with the play tips up and scratching refused; after closing them,
        // both areas pay what ScratchPanel computes. Three matches are never drawn (Range(0, 3)), so the
        // bonus pays: TDAsdt day 1, first scratch of the day, 0.5 cash instead of tokens.
        [Fact]
        public void ScratchPaysRecordsAndRemovesCard()
        {
            string save = GameRun.NewSave();
            string scratch = "drag ScratchUp\ndrag ScratchUp\ndrag ScratchDown\ndrag ScratchDown\nwait 1\n";
            string output = GameRun.Run(save, GameRun.ToList + "click ItemBannerBig\nwait 1\n" + scratch + "show\n"
                + "click CommonPopPanel/m_BtnClose\nwait 1\n" + scratch + "wait 2\nshow\npause\n");
            int refused = output.IndexOf("[Log] [Analytics] GuideStart 1", StringComparison.Ordinal);
            Assert.True(refused > 0, "the card was never scratched:\n" + output);
            Assert.DoesNotContain("[Error]", output);
            string[] before = GameRun.Panel(output.Substring(0, refused), "GamingPanel");
            Assert.Equal(new[] { "text: 1", "text: 14" }, Centre(before));
            Assert.Contains("[m_BtnBack]", GameRun.Panel(output.Substring(0, refused), "ScratchPanel"));

            Assert.Contains("text: % 0.5", GameRun.Panel(output, "CommonPopPanel"));
            Assert.Contains("text: 0.5", GameRun.Panel(output, "BottomInfoPanel"));
            string[] list = GameRun.Panel(output, "GamingPanel");
            Assert.Equal("text: 13", Centre(list)[1]);
            Assert.DoesNotContain("[ItemBannerBig]", list);
            JsonElement data = Saved(save);
            Assert.Equal(0.5, data.GetProperty("m_CashCount").GetDouble());
            JsonElement statement = data.GetProperty("m_AccountData").GetProperty("m_Statement")[0];
            Assert.Equal(0, statement.GetProperty("type").GetInt32());
            Assert.Equal(0.5, statement.GetProperty("cash").GetDouble());
            Assert.Equal(1, data.GetProperty("m_RecordDate").GetProperty("m_ScratchToday").GetInt32());
        }
    }
}
