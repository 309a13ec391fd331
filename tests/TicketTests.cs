using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SydaTia.Game;
using Xunit;

namespace Tests
{
    public class TicketTests
    {
        private const string FreeTokenAd = "click ItemFreeToken\nwait 1\nclick CommonPopPanel/m_BtnClose\nwait 1\n";
        private const string EnterTicket = "wait 1\nshow\nclick m_BtnContinue\nwait 1\nshow\nclick m_BtnSpin\nwait 7\nshow\nclick m_BtnContinue\nwait 2\n";

        private static string Save(string save) { return File.ReadAllText(Path.Combine(save, "GameData.json")); }

        private static int Field(string json, string name)
        {
            return int.Parse(Regex.Match(json, "\"" + name + "\":(-?\\d+)").Groups[1].Value);
        }

        // Job 9: picked numbers shown and saved, the countdown ends in the reveal, the win sum for
        // the matches is paid; a reveal set up with five matches pays 50000 once.
        [Fact]
        public void LottoPicksCountsDownRevealsAndPaysOnce()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, GameRun.ToList + "click ItemLotteryTicket\nwait 1\nclick CommonPopPanel/m_BtnClose\nwait 1\n"
                + "click m_BtnNumbers_4\nclick m_BtnNumbers_0\nclick m_BtnNumbers_9\nclick m_BtnNumbers_2\nclick m_BtnNumbers_19\nshow\n"
                + "click m_BtnMain\nwait 2\nshow\nwait 65\nshow\nclick CommonPopPanel/m_BtnClose\nwait 1\nback\nwait 1\nshow\n");
            Assert.Contains("text: 5 1 10 3 20", GameRun.Panel(output, "LottoPickPanel"));
            string[] waiting = Regex.Split(output, "\n== LottoNumberPanel\n")[1].Split("\n==")[0].Split('\n');
            Assert.Contains("  text: DONE", waiting);
            Assert.Contains(waiting, l => Regex.IsMatch(l, @"text: 00m 5\ds"));
            string[] reveal = GameRun.Panel(output, "LottoNumberPanel");
            Assert.Equal(new[] { "text: 1", "text: 3", "text: 5", "text: 10", "text: 20" }, reveal.Take(5));
            Assert.Contains("text: PLAYER AGAIN", reveal);
            int matches = reveal.Skip(5).Take(5).Count(l => l.StartsWith("text: *"));
            int won = new[] { 0, 100, 500, 2000, 10000, 50000 }[matches];
            Assert.Contains(string.Format("text: {0} MATCH  * {1}", matches, won), reveal);
            string json = Save(save);
            Assert.Equal(won, Field(json, "m_TokenCount"));
            Assert.Equal(1, Field(json, "m_ItemLotteryTicketState"));
            Assert.Contains("\"m_YourLotteryTicketValue\":[1,3,5,10,20]", json);
            // Back after the reveal leaves the card showing the new pick, as the close button does.
            Assert.Contains("text: PICK NUMBERS", GameRun.Panel(output, "GamingPanel"));
            Assert.DoesNotContain("text: REVEAL NOW", GameRun.Panel(output, "GamingPanel"));

            // A reveal due at the next open: five matches pay 50000, closing and reopening pays nothing more.
            json = Regex.Replace(json, "\"m_ItemLotteryTicketState\":1", "\"m_ItemLotteryTicketState\":3");
            json = Regex.Replace(json, "\"m_LotteryTicketValue\":\\[[^\\]]*\\]", "\"m_LotteryTicketValue\":[20,10,5,3,1]");
            File.WriteAllText(Path.Combine(save, "GameData.json"), json);
            output = GameRun.Run(save, GameRun.ToList + "click ItemLotteryTicket\nwait 5\nshow\nclick CommonPopPanel/m_BtnClose\nwait 1\n"
                + "click LottoNumberPanel/m_BtnLeftUp\nwait 1\nclick ItemLotteryTicket\nwait 1\nshow\n");
            Assert.Contains("text: 5 MATCH  * 50000", GameRun.Panel(output, "LottoNumberPanel"));
            Assert.Contains("text: PICK 5 MORE", GameRun.Panel(output, "LottoPickPanel"));
            Assert.Equal(won + 50000, Field(Save(save), "m_TokenCount"));
        }

        // Job 10: ticket one goes congratulation -> spin -> entered, its count and state are saved,
        // then its get-more button opens the shop where a ticket costs 1000 tokens; the two bought are counted.
        [Fact]
        public void RaffleTicketIsSpunEnteredSavedAndBought()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, GameRun.ToList + FreeTokenAd + FreeTokenAd + "click ItemTicketOne\n" + EnterTicket
                + "show\nclick m_BtnGetMoreTiclet\nwait 2\nclick m_BtnAddTicket\nshow\nclick m_BtnBuyTicket\nwait 1\nshow\n");
            string[] blocks = Regex.Split(output, "\n== GetTicketPanel\n");
            Assert.Contains("  text: Congratulations!", blocks[1].Split('\n'));
            Assert.Contains("  text: You won 1 raffle ticket(s)!", blocks[1].Split('\n'));
            Assert.Contains("[m_BtnSpin]", GameRun.Panel(output, "SpinTicketPanel"));
            string[] entered = GameRun.Panel(output, "GetTicketPanel");
            Assert.Contains("text: Tickets Entered", entered);
            int sum = int.Parse(Regex.Match(string.Join("\n", entered), @"text: (\d+) tickets entered!").Groups[1].Value);
            Assert.Contains(sum, new[] { 2, 3, 4, 5, 10 });
            Assert.Contains(string.Format("text: You have {0} tickets in the draw.", sum), entered);
            string[] shop = Regex.Split(output, "\n== BuyTicketPanel\n")[1].Split("\n==")[0].Split('\n');
            Assert.Contains("  text: 2 TICEKT", shop);
            Assert.Contains("  text: 2,000", shop);
            Assert.Contains("text: 0 TICEKT", GameRun.Panel(output, "BuyTicketPanel"));
            string json = Save(save);
            Assert.Equal(sum + 2, Field(json, "m_PlayerTicket50Sum"));
            Assert.Equal((int)ItemTicketState.GetMoreTickets, Field(json, "m_50TicketState"));
            Assert.Equal(0, Field(json, "m_TokenCount"));

            // After a restart the ticket keeps its state: item button off, get-more button on.
            output = GameRun.Run(save, GameRun.ToList + "show\n");
            string[] list = GameRun.Panel(output, "GamingPanel");
            Assert.DoesNotContain("[ItemTicketOne]", list);
            Assert.Contains("[m_BtnGetMoreTiclet]", list);
        }

        // Job 10: ticket two's shop sells at 5000 tokens, so a player with 2000 is offered none and cannot buy.
        [Fact]
        public void TicketTwoShopRefusesWhenShort()
        {
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, GameRun.ToList + FreeTokenAd + FreeTokenAd + "click ItemTicketTwo\n" + EnterTicket
                + "click ItemTicketTwo\nwait 2\nclick m_BtnGetMoreTiclet\nwait 2\nshow\n");
            string[] shop = GameRun.Panel(output, "BuyTicketPanel");
            Assert.Contains("text: 0 TICEKT", shop);
            Assert.Contains("[m_BtnBuyTicket] (disabled)", shop);
            Assert.Equal(2000, Field(Save(save), "m_TokenCount"));
        }

        // Job 12: the tokens tab lists the prices, a card's detail shows the tokens still needed, and
        // short of tokens its button plays an ad that pays 1000. Only non-organic players see the way in.
        [Fact]
        public void RedeemShowsPricesNeededTokensAndAdPays()
        {
            string save = GameRun.NewSave();
            File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), "{\"AppsFlyerAttr\":\"non-organic\"}");
            string output = GameRun.Run(save, GameRun.ToMain + "click m_BtnReward\nwait 2\nclick Tokens\nwait 1\nshow\n"
                + "click m_BtnBuy\nwait 2\nshow\nclick m_BtnRedeem\nwait 2\nshow\n");
            string[] list = GameRun.Panel(output, "RedeemRewardPanel");
            foreach (string price in new[] { "$ 10", "$ 20", "$ 50", "$ 100", "$ 200", "$ 500" })
            { Assert.Contains("text: " + price, list); }
            string[] detail = GameRun.Panel(output.Substring(0, output.IndexOf("[Ads] show")), "RedeemRewardDetialPanel");
            Assert.Contains("text: 3,000,000 more tokens needed", detail);
            Assert.Contains("text: Get Free Tokens", detail);
            Assert.Contains("[Ads] show Reward (RedeemPanel)", output);
            Assert.Equal("text: 1,000", GameRun.Panel(output, "BottomInfoPanel")[3]);
            Assert.Equal(1000, Field(Save(save), "m_TokenCount"));

            // An organic player gets no reward button, and the token balance opens nothing.
            output = GameRun.Run(GameRun.NewSave(), GameRun.ToMain + "click m_BtnToken\nwait 2\nshow\n");
            Assert.DoesNotContain("[m_BtnReward]", GameRun.Panel(output, "MainGamePanel"));
            Assert.DoesNotContain("== RedeemRewardPanel", output);

            // With the tokens a card needs, its button opens the detail to redeem.
            save = GameRun.NewSave();
            File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), "{\"AppsFlyerAttr\":\"non-organic\"}");
            File.WriteAllText(Path.Combine(save, "GameData.json"), "{\"m_TokenCount\":3000000}");
            output = GameRun.Run(save, GameRun.ToMain + "click m_BtnReward\nwait 2\nclick Tokens\nwait 1\nclick m_BtnBuy\nwait 2\nshow\n");
            Assert.Contains("text: Redeem", GameRun.Panel(output, "RedeemRewardDetialPanel"));
        }

        // Job 11: the card list's first open shows the daily-login pop; the next open on an unsigned day
        // shows SignPanel, whose continue pays day 1 once; the same day it opens no more. Signed yesterday, day 2 pays.
        [Fact]
        public void SignInPaysTheDayOnceAndMovesOnNextDay()
        {
            string save = GameRun.NewSave();
            const string Reopen = "click GamingPanel/m_BtnMainMenu\nwait 1\nclick m_BtnScratch\nwait 4\nshow\n";
            string output = GameRun.Run(save, GameRun.ToMain + "click m_BtnScratch\nwait 4\nshow\nclick CommonPopPanel/m_BtnClose\nwait 1\n"
                + Reopen + "click SignPanel/m_BtnContinue\nwait 3\n" + Reopen);
            string[] pop = GameRun.Panel(output, "CommonPopPanel");
            Assert.Contains("text: You have 6 scratch cards to play.", pop);
            Assert.Contains("text: You have 3 free spins on the wheel.", pop);
            string[] sign = GameRun.Panel(output, "SignPanel");
            Assert.Equal(new[] { "text: Day 1", "text: 1000" }, sign.Take(2));
            Assert.Contains("text: 10000", sign);
            Assert.Single(output.Split('\n'), l => l == "== SignPanel");
            string json = Save(save);
            Assert.Equal(1000, Field(json, "m_TokenCount"));
            Assert.Equal(1, Field(json, "m_SignDayCount"));
            string today = DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal(int.Parse(today), Field(json, "m_LastSignDayNum"));

            File.WriteAllText(Path.Combine(save, "GameData.json"), Regex.Replace(json, "\"m_LastSignDayNum\":\\d+",
                "\"m_LastSignDayNum\":" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
            output = GameRun.Run(save, GameRun.ToList + Reopen + "click SignPanel/m_BtnClose\nwait 2\n");
            sign = GameRun.Panel(output, "SignPanel");
            Assert.Equal("text: Day 2", sign[0]);
            Assert.DoesNotContain("text: Day 1", sign);
            Assert.Equal(2500, Field(Save(save), "m_TokenCount"));
            Assert.Equal(2, Field(Save(save), "m_SignDayCount"));

            // Day 3: a tap on today's cell while the continue animation plays still pays the day once.
            File.WriteAllText(Path.Combine(save, "GameData.json"), Regex.Replace(Save(save), "\"m_LastSignDayNum\":\\d+",
                "\"m_LastSignDayNum\":" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
            GameRun.Run(save, GameRun.ToList + Reopen + "click SignPanel/m_BtnContinue\nclick SignPanel/m_BtnReward\nwait 3\n");
            Assert.Equal(4500, Field(Save(save), "m_TokenCount"));
        }
    }
}
