using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Tests
{
    public class MiniGameTests
    {
        private const string EarnMore = GameRun.ToMain + "click m_BtnEarnMore\nwait 1\n";
        // Two rewarded "free token" ads of the earn-more screen: 2000 tokens.
        private const string Earn2000 = EarnMore + "click m_BtnFreeToken\nwait 1\nclick m_BtnFreeToken\nwait 1\n";
        private const string Flip = "click FlopGamePanel/m_BtnBg\nwait 1\n";

        private static JsonElement Data(string save)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(save, "GameData.json"))).RootElement;
        }

        private static JsonElement[] Statements(JsonElement data)
        {
            return data.GetProperty("m_AccountData").GetProperty("m_Statement").EnumerateArray().ToArray();
        }

        // Job 6: a token spin takes 2000 tokens and pays the slice it stops on (a new player's
        // first spin is TDAsdt day 1's override, wheel id 6: 1 cash), shown in the reward pop and
        // recorded.
        [Fact]
        public void TokenSpinCosts2000AndPaysTheSlice()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, Earn2000 + "click m_BtnWheel\nwait 1\nclick m_BtnTokenWheel\nwait 1\nshow\nwait 9\nshow\n");
            Assert.Contains("[m_CloseButton] (disabled)", output);
            Assert.Equal(new[] { "[m_BtnClose]", "text: % 1" }, GameRun.Panel(output, "CommonPopPanel"));
            JsonElement data = Data(save);
            Assert.Equal(0, data.GetProperty("m_TokenCount").GetInt32());
            Assert.Equal(1.0, data.GetProperty("m_CashCount").GetDouble());
            var roulette = Statements(data).Where(s => s.GetProperty("type").GetInt32() == 1)
                .Select(s => s.GetProperty("token").GetInt32() + "/" + s.GetProperty("cash").GetDouble()).ToArray();
            Assert.Equal(new[] { "-2000/0", "0/1" }, roulette);
        }

        // Job 7: from the card list's gift item, 1500 tokens buy a game: 5 s countdown, 30 s of
        // play, score x 20 (rate 1) synced to hundreds paid, recorded and shown in the reward pop.
        [Fact]
        public void CatchGameCosts1500CountsDownAndPaysTheScore()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, Earn2000 + "click m_BtnMaskClose\nwait 1\n" + GameRun.OpenList
                + "click ItemCommon\nwait 1\nclick m_BtnToken\nshow\nwait 10\nshow\nwait 28\nshow\n");
            string[] blocks = output.Split("== CatchGoldPanel\n").Skip(1).ToArray();
            Assert.Equal(3, blocks.Length);
            Assert.StartsWith("  text: 3\n  text: 0\n  text: 30\n", blocks[0]);
            string[] playing = GameRun.Panel("== CatchGoldPanel\n" + blocks[1], "CatchGoldPanel");
            Assert.InRange(int.Parse(playing[1].Substring(6)), 20, 26);
            string[] end = GameRun.Panel(output, "CatchGoldPanel");
            Assert.Equal("text: 0", end[1]);
            int score = int.Parse(end[0].Substring(6));
            int paid = Math.Max(100, score * 20 / 100 * 100);
            Assert.Contains("text: * " + paid, GameRun.Panel(output, "CommonPopPanel"));
            JsonElement data = Data(save);
            Assert.Equal(2000 - 1500 + paid, data.GetProperty("m_TokenCount").GetInt32());
            var surprise = Statements(data).Where(s => s.GetProperty("type").GetInt32() == 2)
                .Select(s => s.GetProperty("token").GetInt32()).ToArray();
            Assert.Equal(new[] { -1500, paid }, surprise);
        }

        // Job 8: three flips, the extra-flip offer taken by an ad, a fourth flip, the reveal:
        // the four flipped cards' tokens and cash are paid once, and the reward pop shows them;
        // a restart during the payout delay loses neither round.
        [Fact]
        public void FlopPaysTheFlippedCardsOnce()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, EarnMore + "click m_BtnFlop\nwait 1\n" + Flip + Flip + Flip
                + "wait 1\nshow\nclick FlopVideoPopPanel/m_BtnAD\nwait 1\n" + Flip + "wait 3\nshow\nwait 5\n");
            Assert.Contains("[m_BtnContinue]", GameRun.Panel(output.Substring(0, output.LastIndexOf("== FlopGamePanel")), "FlopVideoPopPanel"));
            int flipped = Flipped(GameRun.Panel(output, "FlopGamePanel"), out int tokens, out double cash);
            Assert.Equal(4, flipped);
            if (tokens > 0) { Assert.Contains("text: * " + tokens, GameRun.Panel(output, "CommonPopPanel")); }
            JsonElement data = Data(save);
            Assert.Equal(tokens, data.GetProperty("m_TokenCount").GetInt32());
            Assert.Equal(cash, data.GetProperty("m_CashCount").GetDouble(), 3);

            // Restart pressed in the reveal's payout delay, then a second round with its extra flip: both rounds are paid.
            save = GameRun.NewSave();
            string round = Flip + Flip + Flip + "wait 1\nclick FlopVideoPopPanel/m_BtnAD\nwait 1\n" + Flip;
            output = GameRun.Run(save, EarnMore + "click m_BtnFlop\nwait 1\n" + round + "show\nclick FlopGamePanel/m_BtnRestart\nwait 1\n"
                + round + "wait 3\nshow\n");
            Assert.Equal(4, Flipped(GameRun.Panel(output.Substring(0, output.LastIndexOf("== FlopGamePanel")), "FlopGamePanel"), out tokens, out cash));
            Assert.Equal(4, Flipped(GameRun.Panel(output, "FlopGamePanel"), out int tokens2, out double cash2));
            data = Data(save);
            Assert.Equal(tokens + tokens2, data.GetProperty("m_TokenCount").GetInt32());
            Assert.Equal(cash + cash2, data.GetProperty("m_CashCount").GetDouble(), 3);
        }

        // The flipped cards of a FlopGamePanel show block (disabled, then their reward text) and their sums.
        private static int Flipped(string[] cards, out int tokens, out double cash)
        {
            tokens = 0;
            cash = 0;
            int flipped = 0;
            for (int i = 0; i + 1 < cards.Length; i++)
            {
                if (cards[i] != "[m_BtnBg] (disabled)" || cards[i + 1].Length < 9) { continue; }
                flipped++;
                string num = cards[i + 1].Substring(8);
                if (cards[i + 1].StartsWith("text: x ")) { tokens += int.Parse(num); }
                else { cash += double.Parse(num, CultureInfo.InvariantCulture); }
            }
            return flipped;
        }

        // Short of tokens, the token wheel and the paid flop are refused (message, nothing spent,
        // no game), and the paid catch button is disabled.
        [Fact]
        public void ShortOfTokensTheEntriesAreRefused()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, EarnMore + "click m_BtnWheel\nwait 1\nclick m_BtnTokenWheel\nwait 1\nshow\n"
                + "click m_CloseButton\nwait 1\nclick m_BtnMaskClose\nwait 1\n" + GameRun.OpenList
                + "click ItemFlopCard\nwait 1\nclick m_BtnToken\nwait 1\nclick m_BtnClose\nwait 1\nclick ItemCommon\nwait 1\nshow\n");
            Assert.Equal(2, output.Split('\n').Count(l => l == "[FloatMessage] You don't have enough Tokens"));
            Assert.Contains("[m_BtnVideoWheel]", GameRun.Panel(output.Substring(0, output.LastIndexOf("== GamingPanel")), "WheelPanel"));
            Assert.Contains("[m_BtnToken] (disabled)", GameRun.Panel(output, "CatchGoldPopPanel"));
            Assert.DoesNotContain("== FlopGamePanel", output);
            JsonElement data = Data(save);
            Assert.Equal(0, data.GetProperty("m_RecordDate").GetProperty("m_WheelToday").GetInt32());
            Assert.Empty(Statements(data));
        }

        // A video spin spends a free chance and starts the recover countdown; after three, none
        // is left and the next is refused.
        [Fact]
        public void VideoSpinsSpendFreeChancesUntilNoneLeft()
        {
            string save = GameRun.NewSave();
            string video = "click m_BtnVideoWheel\nwait 9\nclick CommonPopPanel/m_BtnClose\nwait 1\n";
            string output = GameRun.Run(save, EarnMore + "click m_BtnWheel\nwait 1\n" + video + "show\n" + video + video
                + "click m_BtnVideoWheel\nwait 1\nshow\n");
            Assert.Contains("text: Free chances: 2/3", output);
            Assert.Contains("text: Next free chance in 59:", output);
            Assert.Contains("[FloatMessage] No free spins left. Come back later!", output);
            Assert.Contains("text: Free chances: 0/3", GameRun.Panel(output, "WheelPanel"));
            JsonElement data = Data(save);
            Assert.Equal(0, data.GetProperty("m_FreeVideoCount").GetInt32());
            Assert.NotEqual("0", data.GetProperty("lastFreeVideoTime").GetString());
            Assert.Equal(3, Statements(data).Count(s => s.GetProperty("type").GetInt32() == 1));
        }
    }
}
