/*
 * Checks game upkeep in two ways. End-to-end tests drive the built game as a child process through
 * Live and then read GameData.json from the save folder. In-process tests call managers, tables
 * and helpers directly after FreshData.Reset puts a new GameData in memory. The socket tests play
 * both sides: the game is the server on port 23456 in one, and a local listener is the server for
 * NetWorkMgr in the other. A save read must follow a Do call, since Do blocks until the game has
 * run the lines it sent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UpkeepTests
    {
        /// <summary>The game as a process whose input stays open: Do types lines and waits until the host has run them.</summary>
        private sealed class Live : IDisposable
        {
            /// <summary>
            /// The game process; its standard input stays open between Do calls, so one run can
            /// take several batches of commands.
            /// </summary>
            private readonly Process m_P;
            /// <summary>
            /// Every output line the async reader gathers; it is locked because OutputDataReceived
            /// appends on another thread while Output reads it.
            /// </summary>
            private readonly StringBuilder m_Out = new StringBuilder();
            /// <summary>
            /// Counter that makes each Do's end marker unique, so a marker left in the output by an
            /// earlier batch never ends a later wait.
            /// </summary>
            private int m_Mark;

            public Live(string save)
            {
                // Runs Example.dll from the test output folder under dotnet in the save folder;
                // the environment variable also points the game's persistent data path at that
                // folder.
                var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
                { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, WorkingDirectory = save };
                psi.Environment["PERSISTENT_DATA_PATH"] = save;
                m_P = Process.Start(psi);
                // The handler is attached before BeginOutputReadLine, so no line goes unread; a
                // null Data at the end of the stream adds an empty line.
                m_P.OutputDataReceived += (s, e) => { lock (m_Out) m_Out.AppendLine(e.Data); };
                m_P.BeginOutputReadLine();
            }

            public string Output { get { lock (m_Out) return m_Out.ToString(); } }

            public string Do(string lines)
            {
                // The marker is "no button mark1", "no button mark2" and so on; cutting its first
                // 10 characters gives the button name sent after the lines, "mark1", which no
                // panel has.
                string mark = "no button mark" + (++m_Mark);
                m_P.StandardInput.Write(lines + "click " + mark.Substring(10) + "\n");
                m_P.StandardInput.Flush();
                var sw = Stopwatch.StartNew();
                // The wait ends once the whole marker text shows up in the output, which follows
                // every line sent before the click.
                while (!Output.Contains(mark))
                {
                    // Fails after 120 s, or at once if the process has exited, and puts the output
                    // so far in the message.
                    Assert.True(sw.Elapsed.TotalSeconds < 120 && !m_P.HasExited, "the game did not answer:\n" + Output);
                    Thread.Sleep(20);
                }
                // Returns everything printed since the start, not only this batch; callers pick
                // panel blocks out of it with GameRun.Panel.
                return Output;
            }

            public void Dispose()
            {
                m_P.StandardInput.Close();
                // Closing input ends the command stream; the process gets 60 s to exit before it
                // is killed.
                if (!m_P.WaitForExit(60000)) m_P.Kill();
            }
        }

        private static string Received(TcpClient c)
        {
            var buf = new byte[100];
            c.GetStream().ReadTimeout = 10000;
            // Reads once, up to 100 bytes, as ASCII. A connection closed by the far side reads 0
            // bytes and gives an empty string, and the 10 s timeout makes a silent peer throw
            // instead of hanging the test.
            return Encoding.ASCII.GetString(buf, 0, c.GetStream().Read(buf, 0, buf.Length));
        }

        /// <summary>
        /// Parses the file again on each call, so each read sees the last write the game made.
        /// </summary>
        private static JsonNode Saved(string save) { return JsonNode.Parse(File.ReadAllText(Path.Combine(save, "GameData.json"))); }

        /// <summary>Fresh saved data for the in-process rule tests (no file).</summary>
        private class FreshData : DataClassHandler<GameData> { public static void Reset() { m_Data = new GameData(); } }

        // Job 19: a token message over TCP raises the balance on screen and is answered with the new balance.
        [Fact]
        public void TokenServerAddsTokensAndAnswersBalance()
        {
            string save = GameRun.NewSave();
            using (var game = new Live(save))
            {
                // Reaching the main panel without an "already in use" line means the game's
                // listener started on the port the clients use.
                Assert.DoesNotContain("already in use", game.Do(GameRun.ToMain));
                using (var client = new TcpClient("127.0.0.1", 23456))
                {
                    // From a zero balance, "1001500" adds 500, and the reply carries the new
                    // balance as SC_Data500.
                    client.GetStream().Write(Encoding.ASCII.GetBytes("1001500"));
                    Assert.Equal("SC_Data500", Received(client));
                }
                string output = game.Do("wait 2\nshow\n");
                // The on-screen balance follows the socket message after the 2 s wait.
                Assert.Contains("text: 500", GameRun.Panel(output, "BottomInfoPanel"));

                // A message too short for its number closes that connection only; the server listens on this machine alone.
                using (var client = new TcpClient("127.0.0.1", 23456))
                {
                    client.GetStream().Write(Encoding.ASCII.GetBytes("ab"));
                    // Two bytes are too short, so the server closes this connection with no reply,
                    // and Read's 0 bytes give an empty string.
                    Assert.Equal("", Received(client));
                }
                // Every non-loopback IPv4 address of this machine must refuse the port, which
                // shows the listener is bound to loopback alone.
                foreach (var address in NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses)
                    .Select(u => u.Address).Where(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a)))
                    Assert.Throws<SocketException>(() => new TcpClient().Connect(address, 23456));

                // Twenty clients at once: each gets one answer on its own connection, and every count is added.
                var clients = Enumerable.Range(0, 20).Select(i => new TcpClient("127.0.0.1", 23456)).ToArray();
                // The barrier holds all twenty tasks until each has started, so the writes land as
                // close together as possible.
                var start = new Barrier(clients.Length);
                string[] answers = clients.Select((c, i) => System.Threading.Tasks.Task.Run(() =>
                {
                    start.SignalAndWait();
                    // Client i sends count i + 1, so together they add 1 + 2 + … + 20 = 210 on top
                    // of the earlier 500.
                    c.GetStream().Write(Encoding.ASCII.GetBytes("1001" + (i + 1)));
                    return Received(c);
                })).ToArray().Select(t => t.Result).ToArray();
                Assert.All(answers, a => Assert.Matches("^SC_Data[0-9]+$", a));
                // Twenty distinct answers mean each message got its own balance back on its own
                // socket; whatever the order, the last one handled reads 500 + 210 = 710.
                Assert.Equal(20, answers.Distinct().Count());
                Assert.Contains("SC_Data710", answers);
                foreach (var c in clients) c.Dispose();
            }
            // Read after the game has exited: 710 in the file means no concurrent add was lost.
            Assert.Equal(710, (int)Saved(save)["m_TokenCount"]);
        }

        // Job 17: refills, the day change (once), the clock-rollback flag, play time saved every 60 s and on focus loss.
        [Fact]
        public void DailyUpkeepRefillsResetsFlagsAndSaves()
        {
            string save = GameRun.NewSave();
            // Seeds a save from an earlier day: record day 20000101 forces the day change, the
            // video and other game counts sit below their refills with old timestamps, the flop
            // timestamp lies far ahead, and m_RecordIsFackNum (later compared with the current
            // yyyyMMddHH) lies ahead of now.
            File.WriteAllText(Path.Combine(save, "GameData.json"), "{\"m_FreeVideoCount\":1,\"lastFreeVideoTime\":\"1000\","
                + "\"m_FreeChriGameCount\":2,\"lastChrimasGameTime\":\"1000\",\"m_FreeFlopCardCount\":0,\"lastFlopCardTime\":\"9999999999999\","
                + "\"m_RecordDayNum\":20000101,\"m_PlayDayCount\":4,\"m_RecordIsFackNum\":2099123123,\"m_RecordDate\":{\"m_WheelToday\":5}}");
            string output;
            using (var game = new Live(save))
            {
                game.Do(GameRun.ToMain);
                // The play time saved at start is the reference for the 60 s periodic save.
                string started = (string)Saved(save)["lastPlayTimeString"];
                game.Do("wait 30\n");
                Assert.Equal(started, (string)Saved(save)["lastPlayTimeString"]);
                game.Do("wait 31\n");
                // Unchanged after 30 s, changed after 61 s: the periodic save falls between the
                // two.
                Assert.NotEqual(started, (string)Saved(save)["lastPlayTimeString"]);
                game.Do("click m_BtnMoney\n");
                int clicks = (int)Saved(save)["m_ClickCount"];
                // pause stands for focus loss; the click made just before it must already be in
                // the file when the pause batch returns.
                game.Do("pause\n");
                Assert.Equal(clicks + 1, (int)Saved(save)["m_ClickCount"]);
                // The resume output is kept for the rollback check after the process ends.
                output = game.Do("resume\n");
                // The resume replaced the start's timer: 55 s on, nothing has saved the play time again.
                string resumed = (string)Saved(save)["lastPlayTimeString"];
                game.Do("wait 55\n");
                // 55 s is under the 60 s period, so a timer restarted by the resume has not fired
                // yet and the play time read just after the resume is still in the file.
                Assert.Equal(resumed, (string)Saved(save)["lastPlayTimeString"]);
            }
            // The clock-rollback finding appears as an error line in the game's output.
            Assert.Contains("[Error] FACK", output);
            JsonNode d = Saved(save);
            // The video refill time now lies between 3,500,000 and 3,600,000 ms ahead, just under
            // an hour away.
            Assert.InRange(long.Parse((string)d["lastFreeVideoTime"]) - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), 3500000, 3600000);
            // Expected after upkeep: video count 1 → 2; other game count 2 → 3 with its time
            // cleared to "0"; flop count still 0 since its time is in the future; play days 4 → 5;
            // wheel count 5 → 0; fake-user flag set; both record numbers moved to today and this
            // hour.
            Assert.Equal(new object[] { 2, 3, "0", 0, 5, 0, true, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("yyyyMMddHH") },
                new object[] { (int)d["m_FreeVideoCount"], (int)d["m_FreeChriGameCount"], (string)d["lastChrimasGameTime"], (int)d["m_FreeFlopCardCount"],
                    (int)d["m_PlayDayCount"], (int)d["m_RecordDate"]["m_WheelToday"], (bool)d["m_IsFakeUser"], d["m_RecordDayNum"].ToString(), d["m_RecordIsFackNum"].ToString() });

            // The same day again: no second reset.
            d["m_RecordDate"]["m_WheelToday"] = 2;
            File.WriteAllText(Path.Combine(save, "GameData.json"), d.ToJsonString());
            GameRun.Run(save, GameRun.ToMain);
            d = Saved(save);
            // Play days stay 5 and the wheel count set to 2 survives, so the same-day start did
            // not reset again.
            Assert.Equal((5, 2), ((int)d["m_PlayDayCount"], (int)d["m_RecordDate"]["m_WheelToday"]));
        }

        // Job 20: the client connects to the server its caller names and its message arrives; a slow connect
        // (the server's queue is full at first) is waited for, not started again on a new socket.
        [Fact]
        public void NetworkClientConnectsToCallersServerAndSends()
        {
            var listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            // A free loopback port with backlog 0; the filler connection below takes the queue, so
            // NetWorkMgr's connect cannot finish at once.
            listener.Listen(0);
            int port = ((IPEndPoint)listener.LocalEndPoint).Port;
            try
            {
                using (var filler = new TcpClient("127.0.0.1", port))
                {
                    // Init starts connecting while the filler holds the queue; after 500 ms the
                    // filler is accepted and dropped, which frees room for the waiting connect.
                    NetWorkMgr.S.Init("127.0.0.1", port);
                    Thread.Sleep(500);
                    listener.Accept().Dispose();
                }
                var accepted = new List<Socket>();
                var sw = Stopwatch.StartNew();
                while (sw.ElapsedMilliseconds < 4000)
                {
                    // For 4 s every incoming connection is accepted; exactly one means the client
                    // kept waiting on its first socket instead of opening new ones.
                    if (listener.Poll(100000, SelectMode.SelectRead)) accepted.Add(listener.Accept());
                }
                Assert.Single(accepted);
                Assert.Equal(netState.Connected, NetWorkMgr.S.NetState);
                NetWorkMgr.S.SendMessage("1001500");
                // The accepted socket is wrapped in a TcpClient so Received can read it; the text
                // arrives unchanged.
                using (var server = new TcpClient { Client = accepted[0] }) Assert.Equal("1001500", Received(server));
            }
            finally { listener.Close(); }
        }

        // Job 21: GuideModule makes each command and trigger by class name; each finishes or reports as written.
        [Fact]
        public void GuideCommandsAndTriggersRunByClassName()
        {
            // New in-memory data, so the money trigger's three 600-token adds below reach 600,
            // 1200 and 1800.
            FreshData.Reset();
            GuideModule guide = new GameObject("GuideTest").AddComponent<GuideModule>();
            var finished = new List<string>();
            Action<AbstractGuideCommand> done = c => finished.Add(c.GetType().Name);

            // Sets the pointer, runs one frame and returns the top panel's hide mask, so each
            // entry of masks below is the state after that input.
            Func<bool, float, PanelHideMask> touch = (down, at) =>
            {
                EngineHost.SetPointer(down, new Vector2(at, at));
                EngineHost.Frame();
                return UIMgr.S.topPanelHideMask;
            };
            AbstractGuideCommand screen = guide.RunCommand("ScreenTouchCommand", null, done);
            EngineHost.Frame();
            // One frame with no input leaves the screen-touch command running; the press and
            // release below finish it.
            Assert.Empty(finished);
            touch(true, 10);
            touch(false, 10);
            Assert.Equal(new[] { "ScreenTouchCommand" }, finished);
            Assert.False(screen.isRunning);

            // The hack masks input until a press starts on its target; it opens over the end button.
            Transform root = new GameObject("HackTest").transform;
            root.SetParent(UIMgr.S.uiRoot.transform, false);
            foreach (string name in new[] { "Target", "End" })
            {
                var go = new GameObject(name);
                go.transform.SetParent(root, false);
                // Target at (200, 200) and End at (800, 800); presses at 500 hit neither.
                go.transform.position = name == "End" ? new Vector3(800, 800, 0) : new Vector3(200, 200, 0);
                go.AddComponent<Image>();
                go.AddComponent<Button>();
            }
            AbstractGuideCommand hack = guide.RunCommand("MyButtonHackCommand",
                new object[] { new UINodeFinder("HackTest/Target"), new UINodeFinder("HackTest/End") }, done);
            var masks = new[] { UIMgr.S.topPanelHideMask, touch(true, 500), touch(false, 500), touch(true, 200), touch(true, 500), touch(true, 800), touch(false, 800) };
            // Trace: before input and at 500 the mask is on; the press at 200 on the target still
            // leaves it on; the press at 800 over End clears it, and it stays clear after the
            // release.
            Assert.Equal(new[] { false, false, false, false, false, true, true }, masks.Select(m => m == PanelHideMask.None));
            hack.Finish(true);
            // Finishing the hack must leave no hide mask behind.
            Assert.Equal(PanelHideMask.None, UIMgr.S.topPanelHideMask);

            // Scrolling tweens the ScrollRect to the value and never finishes the step; FasterBox does nothing.
            var scrollGo = new GameObject("ScrollTest");
            scrollGo.transform.SetParent(UIMgr.S.uiRoot.transform, false);
            ScrollRect scroll = scrollGo.AddComponent<ScrollRect>();
            // The target value 0.25 is passed as a string, as the step's arguments are.
            AbstractGuideCommand move = guide.RunCommand("ScrollMoveCommand", new object[] { new UINodeFinder("ScrollTest"), "0.25" }, done);
            AbstractGuideCommand box = guide.RunCommand("FasterBoxCommand", null, done);
            EngineHost.RunSeconds(1);
            Assert.Equal(0.25f, scroll.verticalNormalizedPosition, 3);
            Assert.True(move.isRunning && box.isRunning);
            // After 1 s the position is 0.25, but neither command has finished, so finished still
            // holds only the screen touch.
            Assert.Single(finished);

            // Triggers: money reports false until the target, then true once; a task start never; boss catch waits for its event.
            var reports = new List<string>();
            Action<bool, ITrigger> listen = (ready, t) => reports.Add(t.GetType().Name + ":" + ready);
            ITrigger money = guide.StartTrigger("MoneyTrigger", new object[] { "1000" }, listen);
            ITrigger task = guide.StartTrigger("TaskStartTrigger", new object[] { "3" }, listen);
            ITrigger boss = guide.StartTrigger("BossCatchTrigger", null, listen);
            PlayerInfoMgr.AddTokens(600);
            PlayerInfoMgr.AddTokens(600);
            PlayerInfoMgr.AddTokens(600);
            TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnTaskAdd, 1);
            // Money at 600 reports False and at 1200 True; at 1800 nothing more is reported.
            // OnTaskAdd with 1 gives the task trigger's False for its target of 3, and the boss
            // trigger stays silent.
            Assert.Equal(new[] { "MoneyTrigger:False", "MoneyTrigger:True", "TaskStartTrigger:False" }, reports);
            Assert.True(money.isReady);
            Assert.False(task.isReady || boss.isReady);
            // The boss catch and miss triggers report true on their events.
            ITrigger miss = guide.StartTrigger("BossMissTrigger", null, listen);
            TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnBossCatch);
            TSingleton<Ixberex.EventSystem>.S.Send(EventID.OnBossMiss);
            // Each boss trigger reports True on its own event, after the three earlier reports.
            Assert.Equal(new[] { "BossCatchTrigger:True", "BossMissTrigger:True" }, reports.Skip(3));
            Assert.True(boss.isReady && miss.isReady);
            // The guide, UI root and event system are shared singletons, so triggers are stopped
            // and test objects destroyed at the end.
            money.Stop(); task.Stop(); boss.Stop(); miss.Stop();
            foreach (var go in new[] { root.gameObject, scrollGo, guide.gameObject }) UnityEngine.Object.Destroy(go);
        }
        // Spends past zero are refused (tokens also with a float message); the token rate steps down by bands; SyncToken rounds.
        [Fact]
        public void PlayerInfoRefusesOverspendAndRatesTokens()
        {
            FreshData.Reset();
            int refused = 0;
            Ixberex.OnEvent count = (k, a) => refused++;
            TSingleton<Ixberex.EventSystem>.S.Register(EventID.MoneyNotEnough, count);
            // Trace: tokens -1 from 0 refused; clicks +5 → 5, -6 refused, -5 → 0; cash +2.5 → 2.5,
            // -2.6 refused, -2.5 → 0.
            Assert.Equal(new[] { false, true, false, true, true, false, true }, new[] { PlayerInfoMgr.AddTokens(-1), PlayerInfoMgr.AddClick(5),
                PlayerInfoMgr.AddClick(-6), PlayerInfoMgr.AddClick(-5), PlayerInfoMgr.AddCash(2.5f), PlayerInfoMgr.AddCash(-2.6f), PlayerInfoMgr.AddCash(-2.5f) });
            TSingleton<Ixberex.EventSystem>.S.UnRegister(EventID.MoneyNotEnough, count);
            // Each of the three refusals sends MoneyNotEnough once.
            Assert.Equal(3, refused);
            Assert.Equal((0, 0, 0f), (PlayerInfoMgr.playerTokens, PlayerInfoMgr.playerClicks, PlayerInfoMgr.playerCashs));

            var rates = new List<float>();
            foreach (int tokens in new[] { 3699999, 3700000, 3799999, 3940000, 4170000, 5580000, 5910000, 90000000 })
            {
                // Adding the difference sets the balance to each listed value in turn.
                PlayerInfoMgr.AddTokens(tokens - PlayerInfoMgr.playerTokens);
                rates.Add(PlayerInfoMgr.GetTokenRate());
            }
            // Bands: under 3,700,000 the rate is 1; then 0.9 up to at least 3,799,999, 0.8 at
            // 3,940,000, 0.7 at 4,170,000, 0.2 at 5,580,000 and 0.1 from 5,910,000 up.
            Assert.Equal(new[] { 1f, 0.9f, 0.9f, 0.8f, 0.7f, 0.2f, 0.1f, 0.1f }, rates);
            // SyncToken rounds down to hundreds with a floor of 100: 1299 → 1200, 50 → 100, -250 →
            // 100, 599 → 500.
            Assert.Equal(new[] { 1200, 100, 100, 500 }, new[] { 1299, 50, -250, 599 }.Select(PlayerInfoMgr.SyncToken));
        }

        // TDAsdt: per-count overrides from its "count-value" columns; a miss gives 0; above 8 cash every override is 0.
        [Fact]
        public void AsdtOverridesAndCashCap()
        {
            FreshData.Reset();
            // Tab-separated header and one row for day 1; each cell holds count-value pairs joined
            // by "|".
            TDAsdtTable.Parse(Encoding.UTF8.GetBytes("Day\tAasdg\tWheel\tCatchGold\tFlop\n1\t0-0.5|3-1.2\t0-6|1-4\t0-0.25\t0-10\n"));
            TDAsdt day = TDAsdtTable.GetData(1);
            Assert.Equal((true, false), (TDAsdtTable.IsDayControl(1), TDAsdtTable.IsDayControl(2)));
            // Count 3 gives 1.2 while count 2 has no pair and gives 0; wheel count 1 gives 4 and
            // count 2 gives 0; catch count 0 gives 0.25; flop count 0 gives 10 and count 1 gives
            // 0.
            Assert.Equal(new object[] { 1.2f, 0f, 4, 0, 0.25f, 10, 0 }, new object[] { day.GetCashByCount(3), day.GetCashByCount(2),
                day.GetWheelRewardByCount(1), day.GetWheelRewardByCount(2), day.GetCatchCashByCount(0), day.GetFlopRewardByCount(0), day.GetFlopRewardByCount(1) });
            PlayerInfoMgr.AddCash(8f);
            // At exactly 8 cash the overrides still apply.
            Assert.Equal(0.5f, day.GetCashByCount(0));
            PlayerInfoMgr.AddCash(0.01f);
            // At 8.01 cash every override is 0.
            Assert.Equal(new object[] { 0f, 0, 0f, 0 }, new object[] { day.GetCashByCount(0), day.GetWheelRewardByCount(0), day.GetCatchCashByCount(0), day.GetFlopRewardByCount(0) });
        }

        // UtilTools: distinct random picks, a refusal when asked for more than the list holds, a shuffle keeping every element.
        [Fact]
        public void UtilToolsRandomPicks()
        {
            // Twenty rounds, since the picks are random.
            for (int round = 0; round < 20; round++)
            {
                // GetRandomArray(5, 3, 8) yields five values covering 3 through 7 once each.
                Assert.Equal(new[] { 3, 4, 5, 6, 7 }, UtilTools.GetRandomArray(5, 3, 8).OrderBy(i => i));
                var list = new List<int> { 1, 2, 3, 4, 5, 6 };
                List<int> picked = UtilTools.GetRandomArray(list, 4);
                Assert.Equal(4, picked.Distinct().Count());
                Assert.Subset(new HashSet<int>(list), new HashSet<int>(picked));
                // The source list keeps its order after the pick.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, list);
                Assert.Equal(list, UtilTools.GetDisturbArray(list).OrderBy(i => i));
            }
            // Asking for 3 of a 2-element list gives null.
            Assert.Null(UtilTools.GetRandomArray(new List<int> { 1, 2 }, 3));
        }

        public class ProbeMsg
        {
            public string text;
            /// <summary>
            /// Turns the received bytes into text so the handlers can record what arrived.
            /// </summary>
            public static ProbeMsg Deserialize(byte[] data) { return new ProbeMsg { text = Encoding.ASCII.GetString(data) }; }
        }

        // MessageData: handlers by message number, errors, re-registering without doubling, removal, one-shot entries.
        [Fact]
        public void MessageDataRoutesCallbacksByNumber()
        {
            var md = new MessageData();
            var calls = new List<string>();
            GameMsgFunc<ProbeMsg> a = m => calls.Add("a:" + m.text);
            GameMsgFunc<ProbeMsg> b = m => calls.Add("b:" + m.text);
            GameMsgFunc<ProbeMsg> once = m => calls.Add("once:" + m.text);
            GameMsgFunc<object> err = o => calls.Add("err:" + o);
            md.RegisterHandler(2001, a, err);
            md.RegisterHandler(2001, b);
            // a is registered a second time, now without an error handler.
            md.RegisterHandler(2001, a);
            md.RegisterHandler(2002, once, null, true);
            Assert.Null(md.GetMsg(2003));
            MessageTypeMethod m2001 = md.GetMsg(2001);
            m2001.ExecSuccess(m2001.Deserialize(Encoding.ASCII.GetBytes("x")));
            m2001.ExecError("e");
            // One call each, b before a; the error call adds nothing to the list.
            Assert.Equal(new[] { "b:x", "a:x" }, calls);
            calls.Clear();
            md.UnRegister(2001, b);
            md.GetMsg(2001).ExecSuccess(new ProbeMsg { text = "y" });
            md.GetMsg(2002).ExecSuccess(new ProbeMsg { text = "z" });
            md.GetMsg(2002).ExecSuccess(new ProbeMsg { text = "w" });
            md.UnRegisterAllOnce(2002);
            // Once b is removed only a runs; the one-shot entry on 2002 runs for z and w and stays
            // until UnRegisterAllOnce clears it, after which v reaches no handler.
            md.GetMsg(2002).ExecSuccess(new ProbeMsg { text = "v" });
            // A handler that unregisters itself while called does not make the next one be skipped.
            GameMsgFunc<ProbeMsg> self = null;
            // self removes itself while it is being called.
            self = m => { calls.Add("self:" + m.text); md.UnRegister(2004, self); };
            md.RegisterHandler(2004, self);
            md.RegisterHandler(2004, b);
            md.GetMsg(2004).ExecSuccess(new ProbeMsg { text = "u" });
            md.GetMsg(2004).ExecSuccess(new ProbeMsg { text = "t" });
            // For u both self and b run; for t only b is left.
            Assert.Equal(new[] { "a:y", "once:z", "once:w", "self:u", "b:u", "b:t" }, calls);
        }

        private class CountingCreater : TimeCreater
        {
            public int created;
            public CountingCreater(float time) : base(time) { }
            /// <summary>
            /// Counts Create calls instead of spawning anything, so the countdown's firings can be
            /// read off a number.
            /// </summary>
            public override void Create() { created++; }
        }

        // TimeCreater: fires within ±5% of its base and starts again; a new base waits for the next countdown; Alloe fires soon; 0 never.
        [Fact]
        public void TimeCreaterCountsDown()
        {
            var c = new CountingCreater(10);
            c.Tick(9.4f);
            Assert.Equal(0, c.created);
            c.Tick(1.2f);
            // Base 10 with ±5% fires between 9.5 and 10.5 s: 9.4 is too early, 10.6 in total
            // fires.
            Assert.Equal(1, c.created);
            c.ResetCreateTime(100);
            c.Tick(10.6f);
            // The new base 100 does not shorten the countdown already running, so 10.6 s more
            // fires the second time.
            Assert.Equal(2, c.created);
            c.Tick(90f);
            // 90 s is under 95, the earliest a 100 s countdown can fire.
            Assert.Equal(2, c.created);
            c.Alloe();
            c.Tick(0.1f);
            // After Alloe, 0.1 s is enough to fire.
            Assert.Equal(3, c.created);
            var never = new CountingCreater(0);
            never.Tick(1000f);
            // A base of 0 never fires, even after 1000 s.
            Assert.Equal(0, never.created);
        }
    }
}
