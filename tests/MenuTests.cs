/*
 * Checks the game's menus and small screens in two ways: GameRun.Run starts the game as a separate
 * process and reads its printed panel dumps and saved JSON, while Typed runs host commands inside
 * the test process against one shared game. That shared game lets a test open a panel by UIID
 * through UIMgr.S and then inspect its objects directly. Whichever test first calls Typed creates
 * the game, with a fresh save folder kept in s_InProcess and a non-organic attribution. Every
 * later Typed call, from any test, continues that same game and its state. Test runs are not
 * parallel (the assembly attribute in GameRun disables it), so the shared static game and the
 * swapped Console never overlap.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Ixberex;
using LitJson;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 13 to 16: records, rank, menus and balances, small screens.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Opens the card list, starts the centred card, closes the play tips, scratches both
        /// areas, then closes the reward pop and SignPanel, so the next command finds GamingPanel's
        /// menu button.
        /// </summary>
        private const string Scratch = GameRun.OpenList + "click m_BtnStart\nwait 1\nclick CommonPopPanel/m_BtnClose\nwait 1\n"
            + "drag ScratchUp\ndrag ScratchUp\ndrag ScratchDown\ndrag ScratchDown\nwait 3\nclick CommonPopPanel/m_BtnClose\nwait 2\n"
            + "click SignPanel/m_BtnClose\nwait 1\n";

        /// <summary>
        /// Save folder of the in-process game: null until the first Typed call creates it, then
        /// reused by every later call in this test process.
        /// </summary>
        private static string s_InProcess;

        // Host commands run in this process on one game started once (non-organic guest), so that panels
        // nothing opens can be opened by id; the port is held at the start so the server leaves it free.
        private static string Typed(string script)
        {
            // Host commands print their show dumps and logs to Console, so output is captured
            // here; the finally block restores the real writer even when a command throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Read before the ?? below assigns the folder, so only the very first call takes
                // the start-up branch.
                bool start = s_InProcess == null;
                s_InProcess = s_InProcess ?? GameRun.NewSave();
                // The game takes its save folder from this variable, as GameRun.Run also passes it
                // to the child process.
                Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", s_InProcess);
                if (start)
                {
                    File.WriteAllText(Path.Combine(s_InProcess, "PlayerPrefs.json"), "{\"AppsFlyerAttr\":\"non-organic\"}");
                    TcpListener port = new TcpListener(IPAddress.Any, 23456);
                    // A SocketException means something else already holds the port; the test then
                    // goes on without holding it.
                    try { port.Start(); } catch (SocketException) { }
                    new GameObject("GameMgr").AddComponent<GameMgr>();
                    // The 0.1 s wait lets the game's start-up run while the port is still held;
                    // the port is released right after.
                    Example.Commands.Execute("wait 0.1");
                    port.Stop();
                    // Only the first call walks through logo, guest sign-in and loading, so on
                    // every call the script begins on MainGamePanel.
                    script = GameRun.ToMain + script;
                }
                // The split is on newline alone, so a script must carry no carriage returns;
                // GameRun.Run strips them, but this method does not.
                foreach (string line in script.Split('\n')) Example.Commands.Execute(line);
            }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        /// <summary>
        /// Reads the live state of the in-process game: a panel counts as open when UIMgr still
        /// finds it.
        /// </summary>
        private static bool Open(UIID id) { return UIMgr.S.FindPanel(id) != null; }

        private static GameObject Child(UIID id, string name)
        {
            // Includes inactive children, so tests can check activeSelf on hidden roots; First
            // throws if no child has the name.
            return UIMgr.S.FindPanel(id).GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
        }

        // Job 13: a scratch (Scratch) then a catch game (Surprise); the account button lists both, newest first.
        [Fact]
        public void RecordsListEveryStatementNewestFirst()
        {
            // A separate process with its own save, so statements made by the shared in-process
            // game cannot mix in.
            string save = GameRun.NewSave();
            string output = GameRun.Run(save, GameRun.ToMain + Scratch + "click GamingPanel/m_BtnMainMenu\nwait 1\n"
                + "click m_BtnEarnMore\nwait 1\nclick m_BtnCatch\nwait 40\nclick CommonPopPanel/m_BtnClose\nwait 1\n"
                + "click MainGamePanel/m_BtnAccount\nwait 1\nshow\n");
            JsonData data = JsonMapper.ToObject(File.ReadAllText(Path.Combine(save, "GameData.json")));
            JsonData list = data["m_AccountData"]["m_Statement"];
            Assert.Equal(2, list.Count);
            // Builds the four lines each statement prints in RecordPanel (time, type name, cash to
            // two decimals, tokens), newest first: i = 1 gives expected[0..3] and i = 0 gives
            // expected[4..7].
            string[] expected = Enumerable.Range(0, 2).Reverse().SelectMany(i => new[] {
                "text: " + (string)list[i]["time"], "text: " + (FromType)(int)list[i]["type"],
                "text: " + ((double)list[i]["cash"]).ToString("0.00"), "text: " + (int)list[i]["token"] }).ToArray();
            // expected[1] and expected[5] are the two type lines; Substring(6) drops the "text: "
            // prefix, so the newer statement must be Surprise.
            Assert.Equal(new[] { "Surprise", "Scratch" }, new[] { expected[1], expected[5] }.Select(s => s.Substring(6)));
            Assert.Equal(expected, GameRun.Panel(output, "RecordPanel").Take(8));
            // The balances on screen are the saved ones.
            string[] bottom = GameRun.Panel(output, "BottomInfoPanel");
            // bottom[2] is cash in default double form and bottom[3] is tokens with group
            // separators, e.g. 1000 gives 1,000.
            Assert.Equal("text: " + (double)data["m_CashCount"], bottom[2]);
            Assert.Equal("text: " + ((int)data["m_TokenCount"]).ToString("#,0"), bottom[3]);
        }

        // Job 14: the rank button shows the waiting panel, then 100 rows and the player's row with their tokens.
        [Fact]
        public void RankShowsHundredRowsAndThePlayer()
        {
            string output = GameRun.Run(GameRun.NewSave(), GameRun.ToMain
                + "click m_BtnEarnMore\nwait 0.5\nclick m_BtnFreeToken\nwait 1\nclick m_BtnMaskClose\nwait 0.5\n"
                + "click m_BtnLeft\nwait 0.5\nshow\nwait 3.5\nshow\n");
            // Exactly one WaittingPanel block: the show 0.5 s after m_BtnLeft must catch it, and
            // the show 4 s after must not.
            Assert.Single(output.Split('\n'), l => l == "== WaittingPanel");
            string[] rank = GameRun.Panel(output, "RankPanel");
            int back = Array.IndexOf(rank, "[m_BtnBack]");
            // Each of the 100 rows prints three lines, so the back button sits at index 300 and
            // rank[i * 3] is the place of row i + 1; the player's row follows the back button.
            Assert.Equal(300, back);
            Assert.Equal(Enumerable.Range(1, 100).Select(i => "text: " + i), Enumerable.Range(0, 100).Select(i => rank[i * 3]));
            Assert.Equal(new[] { "text: 15....", "text: You", "text: 1,000" }, rank.Skip(back + 1).Take(3));
        }

        // Job 16, typed: earn-more screen (ad clicks, invite once), rules, rating, the win table of non-organic players.
        [Fact]
        public void SmallScreensReachedByTyping()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            string save = GameRun.NewSave();
            File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), "{\"AppsFlyerAttr\":\"non-organic\"}");
            File.WriteAllText(Path.Combine(save, "GameData.json"), "{\"m_RecordDayNum\":" + today + ",\"m_LastSignDayNum\":" + today
                + ",\"m_SignDayCount\":1,\"m_RecordDate\":{\"m_ScratchToday\":8}}");
            string output = GameRun.Run(save, GameRun.ToMain
                + "click m_BtnEarnMore\nwait 0.5\nclick m_BtnAD\nwait 0.5\nclick m_BtnInvite\nwait 0.5\nclick FaceBook\nclick Twitter\nwait 0.5\nshow\n"
                + "click InvitePanel/m_BtnClose\nclick m_BtnMaskClose\nwait 0.5\n"
                + GameRun.OpenList + "click GamingPanel/m_BtnMainMenu\nwait 0.5\nclick m_BtnScratch\nwait 4\nshow\nclick Star3\nwait 1\n"
                + "click m_BtnStart\nwait 1\nclick CommonPopPanel/m_BtnClose\nwait 0.5\nclick m_BtnRule\nwait 0.5\nshow\nclick RulePanel/m_BtnBack\nwait 0.5\nshow\n");
            // 10 clicks from the ad and 10 from the first share only: the target drops from 3,000 to 2,980.
            Assert.Contains("text: 2,980", GameRun.Panel(output.Substring(0, output.IndexOf("== RatePanel")), "MainGamePanel"));
            Assert.Contains("text: Get 10,000 tokens for each friends that joins!", GameRun.Panel(output, "InvitePanel"));
            string wins = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Config/WinningTable.txt"));
            // Some GamingPanel text, without its "text: " prefix, must open a line of
            // WinningTable.txt and be followed by a tab, i.e. match an entry of the table's first
            // column.
            Assert.Contains(GameRun.Panel(output, "GamingPanel"), l => wins.Contains("\n" + l.Replace("text: ", "") + "\t"));
            Assert.Contains("[Log] [Analytics] RateStar 2", output);
            Assert.Contains("\"HasRate\":1", File.ReadAllText(Path.Combine(save, "PlayerPrefs.json")));
            Assert.Contains("[m_BtnBack]", GameRun.Panel(output, "RulePanel"));
            // Only one RulePanel block: m_BtnBack closes it, so the last show prints none.
            Assert.Single(output.Split('\n'), l => l == "== RulePanel");
        }

        // Job 15: the side menu and the account screen (opened by id: nothing in the code opens them) open
        // their screens by button name; the balances follow a token gain.
        [Fact]
        public void MenuButtonsOpenTheirScreensAndBalancesFollow()
        {
            // If this test is the first to call Typed, the game starts here and ToMain runs ahead
            // of this script; the card list is opened and its first-open pop is closed.
            Typed("click MainGamePanel/m_BtnScratch\nwait 4\nclick CommonPopPanel/m_BtnClose\nwait 1");
            var menu = new[] { ("FreeTokens", UIID.FreeTokensPanel), ("RedeemCash", UIID.RedeemCashPanel), ("RedeemReward", UIID.RedeemRewardPanel),
                ("Rank", UIID.RankPanel), ("Wheel", UIID.WheelPanel), ("Lotto", UIID.LottoPickPanel), ("Settings", UIID.GameSettingPanel) };
            foreach (var (button, panel) in menu)
            {
                // The menu is opened by id before each button, since a click must close it, as the
                // assertion checks.
                UIMgr.S.OpenPanel(UIID.LeftPanel);
                Typed("wait 0.5\nclick LeftBorderPanel/" + button + "\nwait 4");
                Assert.True(Open(panel) && !Open(UIID.LeftPanel), button);
                if (panel == UIID.FreeTokensPanel)
                {
                    // Expected balance is taken before the video click: current tokens plus 1000,
                    // in the game's currency format.
                    string tokens = BigIntHelper.Convert2CurrencyFormat((PlayerInfoMgr.playerTokens + 1000).ToString(), 3);
                    string gain = Typed("click FreeTokensPanel/Video\nwait 0.2\nshow\nwait 1\nshow");
                    Assert.Contains("text: + 1,000", gain);
                    // Panel reads the last show, taken 1 s after the first; index 3 of
                    // BottomInfoPanel is the token line, as in the records test.
                    Assert.Equal("text: " + tokens, GameRun.Panel(gain, "BottomInfoPanel")[3]);
                }
                // Each screen is closed by id, so the next button starts without it.
                UIMgr.S.ClosePanelAsUIID(panel);
            }
            UIMgr.S.OpenPanel(UIID.AccountPanel);
            Typed("wait 0.5\nclick AccountPanel/Gift\nwait 0.5");
            // Gift opens RecordPanel on its gift root; Record, below, opens it on its record root.
            Assert.True(Child(UIID.RecordPanel, "m_GiftRoot").activeSelf && !Child(UIID.RecordPanel, "m_RecordRoot").activeSelf);
            Typed("click RecordPanel/m_BtnClose\nwait 0.5\nclick AccountPanel/Record\nwait 0.5");
            Assert.True(Child(UIID.RecordPanel, "m_RecordRoot").activeSelf);
            Typed("click RecordPanel/m_BtnClose\nwait 0.5\nclick AccountPanel/Invite\nwait 0.5");
            Assert.True(Open(UIID.InvitePanel));
            Typed("click InvitePanel/m_BtnClose\nwait 0.5\nclick AccountPanel/m_BtnBack\nwait 0.5");
            Assert.False(Open(UIID.AccountPanel) || Open(UIID.RecordPanel) || Open(UIID.InvitePanel));
        }

        // Job 16, by id (nothing typed reaches these): settings kept over a restart, the free-tokens and
        // logout screens, the score text, the guide's clip, hand, words and touch screens.
        [Fact]
        public void SmallScreensOpenedById()
        {
            // Makes sure the shared game exists before AudioMgr.S is read.
            Typed("wait 0.1");
            bool music = AudioMgr.S.isMusicEnable, sound = AudioMgr.S.isSoundEnable;
            UIMgr.S.OpenPanel(UIID.GameSettingPanel);
            // The two clicks flip music and sound and m_BtnLeftUp closes the panel; reopening it
            // must show both images in the flipped state.
            Typed("click m_BtnMusicLeftUp\nclick m_BtnSoundLeftUp\nclick m_BtnLeftUp");
            UIMgr.S.OpenPanel(UIID.GameSettingPanel);
            Assert.True(Child(UIID.GameSettingPanel, "m_ImgBGM").activeSelf != music && Child(UIID.GameSettingPanel, "m_ImgSound").activeSelf != sound);
            Typed("click m_BtnLeftUp");
            Assert.False(Open(UIID.GameSettingPanel));
            // A second game runs on the same folder to the main screen and ends; the prefs read
            // afterwards must still hold the flipped values, 1 for on and 0 for off.
            GameRun.Run(s_InProcess, GameRun.ToMain);
            string prefs = File.ReadAllText(Path.Combine(s_InProcess, "PlayerPrefs.json"));
            Assert.Contains("\"AudioMgr_MusicEnable\":" + (music ? 0 : 1), prefs);
            Assert.Contains("\"AudioMgr_SoundEnable\":" + (sound ? 0 : 1), prefs);

            UIMgr.S.OpenPanel(UIID.FreeTokensPanel);
            // Opening FreeTokensPanel shows WaittingPanel first; 1.1 s later, once Invite has been
            // clicked, the waiting panel must be gone.
            Assert.True(Open(UIID.WaittingPanel));
            Typed("wait 1.1\nclick FreeTokensPanel/Invite\nwait 0.5");
            Assert.True(Open(UIID.InvitePanel) && !Open(UIID.WaittingPanel));
            Typed("click InvitePanel/m_BtnClose\nclick FreeTokensPanel/m_BtnBack\nwait 0.5");
            Assert.False(Open(UIID.FreeTokensPanel) || Open(UIID.InvitePanel));

            UIMgr.S.OpenPanel(UIID.LogoutPanel);
            // The logout button closes LogoutPanel.
            Typed("click m_logoutButton");
            Assert.False(Open(UIID.LogoutPanel));

            Transform target = new GameObject("Target").transform;
            target.position = new Vector3(300, 400, 0);
            UIMgr.S.OpenPanel(UIID.WorldUIPanel);
            WorldUIPanel.S.CreateScoreText(target, "5");
            // The score "5" prints as "$ 5" 0.5 s after creation, and 1.5 s after creation the
            // panel shows nothing.
            Assert.Equal(new[] { "text: $ 5" }, GameRun.Panel(Typed("wait 0.5\nshow"), "WorldUIPanel"));
            Assert.Empty(GameRun.Panel(Typed("wait 1\nshow"), "WorldUIPanel"));

            // Extra arguments are the target, a scale of 1.5 and an offset: the clip must sit at
            // the target's position plus (10, 0, 0) and take the target's size times 1.5.
            UIMgr.S.OpenPanel(UIID.UIClipPanel, target, 1.5f, new Vector3(10, 0, 0));
            RectTransform clip = (RectTransform)Child(UIID.UIClipPanel, "ClipImage").transform;
            Assert.Equal(target.position + new Vector3(10, 0, 0), clip.position);
            Assert.Equal(((RectTransform)target).sizeDelta * 1.5f, clip.sizeDelta);
            UIMgr.S.ClosePanelAsUIID(UIID.UIClipPanel);

            UIMgr.S.OpenPanel(UIID.GuideSpineHandPanel, target, new Vector3(0, -50, 0));
            Transform hand = Child(UIID.GuideSpineHandPanel, "m_Hand").transform;
            Assert.Equal(target.position + new Vector3(0, -50, 0), hand.position);
            Typed("wait 0.5");
            // The hand starts at the target minus 50 in y, and after 0.5 s it must be above that
            // start.
            Assert.True(hand.position.y > target.position.y - 50);
            UIMgr.S.ClosePanelAsUIID(UIID.GuideSpineHandPanel);

            // The title key must show its text "How to play Lotto", and the "100|200" argument
            // must place the words frame at local (100, 200).
            UIMgr.S.OpenPanel(UIID.GuideWordsPanel, 0, "Lotto_Guide_Title", "Lotto_Guide_Des_1", "100|200");
            Assert.Contains("text: How to play Lotto", GameRun.Panel(Typed("wait 0.5\nshow"), "GuideWordsPanel"));
            Assert.Equal(new Vector3(100, 200, 0), Child(UIID.GuideWordsPanel, "m_TrsWordsFrame").transform.localPosition);
            UIMgr.S.ClosePanelAsUIID(UIID.GuideWordsPanel);

            UIMgr.S.OpenPanel(UIID.TempGuidePanel);
            // Without points, a single touch closes the guide.
            Typed("wait 0.5\npress 500 500\nrelease\nwait 0.5");
            Assert.False(Open(UIID.TempGuidePanel));

            // With points the hand loops along them; a touch, or the third 2 s pass, stops it as the panel hides.
            TempGuidePanel guide = Resources.Load<GameObject>("UI/Panels/GamePanel/TempGuidePanel").GetComponent<TempGuidePanel>();
            // The points are set on the loaded prefab, so every TempGuidePanel opened from it uses
            // them; they are cleared after the loop so that later openings see none.
            guide.points = new[] { new Vector3(0, 300, 0), new Vector3(300, 300, 0) };
            // Two endings: a press after 0.5 s, and a 6.04 s wait that just passes three 2 s loops
            // (6 s). In both, the hand must not move after the release, and the panel must be gone
            // 0.5 s later.
            foreach (string end in new[] { "wait 0.5\npress 500 500", "wait 6.04" })
            {
                UIMgr.S.OpenPanel(UIID.TempGuidePanel);
                Transform guideHand = Child(UIID.TempGuidePanel, "m_Hand").transform;
                Typed(end);
                Vector3 at = guideHand.localPosition;
                Typed("release");
                Assert.Equal(at, guideHand.localPosition);
                Typed("wait 0.5");
                Assert.False(Open(UIID.TempGuidePanel));
            }
            guide.points = null;
        }
    }
}
