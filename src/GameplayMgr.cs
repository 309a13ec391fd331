/*
 * Starts gameplay and runs per-frame upkeep. InitGameplay creates the loader and helpers, fills
 * the object pools, and picks the currency symbol from a stored attribution string. It then rolls
 * daily data, registers pause and focus handlers, starts play-time recording, and finally sets
 * m_IsInit. Only after that does Update tick networking and refill three capped free-use counters.
 * All of this shares the persistent GameData, which is saved on focus loss and by the play-time
 * timer.
 */
using System;
using UnityEngine;
using SydaTia.Game;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        public bool m_IsOrganic = true;
        public string m_StrDollerSymbol = "^";
        private PlayerInfoMgr m_PlayerInfoMgr;
        private ResLoader m_Loader;
        private SpritesHandler m_SprHandler;
        public Transform trsRootEffect;
        public Transform trsRootEntity;
        public bool isGuided;
        public bool isShowLogin;
        /// <summary>
        /// Gates Update: until InitGameplay finishes, only EntityMgr is ticked.
        /// </summary>
        private bool m_IsInit;
        /// <summary>
        /// Holds the repeating timer's id so a restart can cancel the previous timer first.
        /// </summary>
        private int m_GameplayTimer;

        public ResLoader ResLoader => m_Loader;

        public SpritesHandler GameSprHandler => m_SprHandler;

        public void InitGameplay()
        {
            Input.multiTouchEnabled = false;
            m_PlayerInfoMgr = new PlayerInfoMgr();
            m_Loader = ResLoader.Allocate("Game");
            m_SprHandler = new SpritesHandler();
            GameDataMgr.S.Init();
            // The loader must exist before this call, since the pools load their prefabs through
            // it.
            InitGamePool();
            Log.i(PlayerPrefs.GetString("AppsFlyerAttr", string.Empty));
            string attr = PlayerPrefs.GetString("AppsFlyerAttr", string.Empty);
            // The comparison trims and lower-cases first, so " Non-Organic " matches. Any other
            // value, including an empty one, keeps the organic setting.
            if (attr.Trim().ToLower().Equals("non-organic"))
            {
                m_IsOrganic = false;
                m_StrDollerSymbol = "$";
            }
            else
            {
                m_IsOrganic = true;
                m_StrDollerSymbol = "%";
            }

            DataClassHandler<GameData>.data.m_ItemContentDate.ClearTicketItemFromLst();
            CheckDay();
            EventSystem.S.Register(EngineEventID.OnApplicationPauseChange, OnGamePauseChange);
            EventSystem.S.Register(EngineEventID.OnApplicationFocusChange, OnGameFocusChange);
            SoundButton.defaultClickSound = "effect_click";
            CheckTimeReward();
            DataAnalysisMgr.S.CustomEventDailySingle("StartGaming");
            m_IsInit = true;
        }

        /// <summary>
        /// The eight-digit year-month-day number grows with each calendar day, so a larger value
        /// means a later day. Only then are daily data reset, the day stored and the play-day count
        /// raised. A clock set backward therefore resets nothing.
        /// </summary>
        private void CheckDay()
        {
            var recondDayNum = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            if (recondDayNum > DataClassHandler<GameData>.data.m_RecordDayNum)
            {
                DataClassHandler<GameData>.data.ResetDailyData();
                DataClassHandler<GameData>.data.m_RecordDayNum = recondDayNum;
                DataClassHandler<GameData>.data.m_PlayDayCount++;
                DataClassHandler<GameData>.data.SetDataDirty();
            }

            CheckFack();
            DataClassHandler<GameData>.data.m_RecoderTimeDate.HandleDateRefrash();
        }

        protected void InitGamePool()
        {
            EffectControl.S.InitEffectControl(m_Loader);
            EntityControl.S.InitEntityControl(m_Loader);
            GameObject obj = null;
            obj = m_Loader.LoadSync("MoneyPrefeb") as GameObject;
            GameObjectPoolMgr.S.AddPool("MoneyPrefeb", obj, 50, 10);
        }

        //开始游戏计时
        public void StartTimeRecord()
        {
            OnGameTimeRecord(0);
            // Saves the last play time every 60 seconds of real time, repeating without end; the
            // direct call first records it at once, and the timer of an earlier start is cancelled.
            Timer.S.Cancel(m_GameplayTimer);
            m_GameplayTimer = Timer.S.Post2Really(OnGameTimeRecord, 60, -1);
        }

        public void HandleScratchItem2List()
        {
            var showStyle = ItemShowStyle.ItemBannerBig;
            var itemtype = ItemAreaType.ScratchArea;
            // The enum is cast to byte and then reduced by one, giving an int index that starts at
            // zero. A return of -1 means the item was not added.
            int itemIndex = DataClassHandler<GameData>.data.m_ItemContentDate.AddItem2Cotent((byte) itemtype - 1,
                (byte) showStyle);

            if (itemIndex == -1)
            {
                Log.w("itemIndex   = " + itemIndex);
                return;
            }

            // The visible list is updated only while the gaming panel exists; otherwise the item
            // lives only in saved data.
            var panel = UIMgr.S.FindPanel(UIID.GamingPanel);
            if (panel != null)
            {
                CenterContentMgr.S.AddScratchItem2List(showStyle, itemtype, itemIndex);
            }
        }

        /// <summary>
        /// The same pattern runs for three counters. A stored stamp of "0" means no countdown. When
        /// a countdown expires, one use is granted and the stamp is cleared. Below 3, the next
        /// countdown starts; at 3 the count is clamped and stays idle until something records a new
        /// time. Example: at 1, the count goes to 2 and a new countdown starts; at 2, it goes to 3
        /// and the stamp stays "0".
        /// </summary>
        private void Update()
        {
            EntityMgr.S.Tick(Time.deltaTime);
            if (!m_IsInit)
            {
                return;
            }

            NetWorkMgr.S.Tick(Time.deltaTime);
            if (DataClassHandler<GameData>.data.lastFreeVideoTime != "0" &&
                DataClassHandler<GameData>.data.lastFreeVideoTime.GetLeftFromTimestamp() <= 0)
            {
                DataClassHandler<GameData>.data.m_FreeVideoCount++;
                DataClassHandler<GameData>.data.lastFreeVideoTime = "0";
                if (DataClassHandler<GameData>.data.m_FreeVideoCount >= 3)
                {
                    DataClassHandler<GameData>.data.m_FreeVideoCount = 3;
                }
                else
                {
                    DataClassHandler<GameData>.data.RecordFreeVideoTime();
                }
            }

            if (DataClassHandler<GameData>.data.lastChrimasGameTime != "0" &&
                DataClassHandler<GameData>.data.lastChrimasGameTime.GetLeftFromTimestamp() <= 0)
            {
                DataClassHandler<GameData>.data.lastChrimasGameTime = "0";
                DataClassHandler<GameData>.data.AddFreeChriGameCount(1);
                if (DataClassHandler<GameData>.data.m_FreeChriGameCount >= 3)
                {
                    DataClassHandler<GameData>.data.m_FreeChriGameCount = 3;
                }
                else
                {
                    DataClassHandler<GameData>.data.RecordFreeChriGameTime();
                }
            }

            if (DataClassHandler<GameData>.data.lastFlopCardTime != "0" &&
                DataClassHandler<GameData>.data.lastFlopCardTime.GetLeftFromTimestamp() <= 0)
            {
                DataClassHandler<GameData>.data.m_FreeFlopCardCount++;
                DataClassHandler<GameData>.data.lastFlopCardTime = "0";
                if (DataClassHandler<GameData>.data.m_FreeFlopCardCount >= 3)
                {
                    DataClassHandler<GameData>.data.m_FreeFlopCardCount = 3;
                }
                else
                {
                    DataClassHandler<GameData>.data.RecordFreeFlopCardTime();
                }
            }
        }

        /// <summary>
        /// args[0] holds the pause state. Only resuming is handled; pausing does nothing here.
        /// </summary>
        private void OnGamePauseChange(int key, params object[] args)
        {
            bool state = (bool)args[0];

            if (!state)
            {
                Log.i("Game Unpause.");

                // Check a day passed after last time played.
                CheckTimeReward();
            }
        }

        /// <summary>
        /// Regaining focus rechecks the clock; losing focus saves the data.
        /// </summary>
        private void OnGameFocusChange(int key, params object[] args)
        {
            bool state = (bool)args[0];
            if (state)
            {
                CheckFack();
            }
            else
            {
                DataClassHandler<GameData>.Save(false);
            }
        }

        /// <summary>
        /// Runs only until the user is flagged. The ten-digit hour stamp still fits in int. An
        /// equal or later stamp is simply stored. An earlier one means the device clock moved back:
        /// the flag is set and never cleared here, and while the social login is active the user id
        /// is sent as an analytics event.
        /// </summary>
        private void CheckFack()
        {
            if (!DataClassHandler<GameData>.data.m_IsFakeUser)
            {
                int newTime = int.Parse(DateTime.Now.ToString("yyyyMMddHH"));
                if (newTime >= DataClassHandler<GameData>.data.m_RecordIsFackNum)
                {
                    DataClassHandler<GameData>.data.m_RecordIsFackNum = newTime;
                    DataClassHandler<GameData>.data.SetDataDirty();
                }
                else
                {
                    Debug.LogError("FACK");
                    DataClassHandler<GameData>.data.m_RecordIsFackNum = newTime;
                    DataClassHandler<GameData>.data.m_IsFakeUser = true;
                    DataClassHandler<GameData>.data.SetDataDirty();
                    if (FacebookSocialAdapter.S.isLoggedIn)
                    {
                        DataAnalysisMgr.S.CustomEvent("FackFaceBookID", FacebookSocialAdapter.S.selfUserID);
                    }
                }
            }
        }

        private void OnGameTimeRecord(int count)
        {
            // 记录游戏时长
            DataClassHandler<GameData>.data.SetLastPlayTime(GameExtensions.GetTimeStamp());
            DataClassHandler<GameData>.Save(false);
        }

        /// <summary>
        /// The stored stamp counts milliseconds since the epoch. If it fails to parse, TryParse
        /// leaves 0 and the gap is measured from the epoch. Whole days are truncated, so 47 hours
        /// gives 1. The result is only logged.
        /// </summary>
        private void CheckTimeReward()
        {
            string recordTime = DataClassHandler<GameData>.data.lastPlayTimeString;
            if (recordTime != "0")
            {
                System.DateTime t = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                string s2 = GameExtensions.GetTimeStamp();
                // 毫秒时间戳
                if (!string.IsNullOrEmpty(s2))
                {
                    var currenTimestamp = long.Parse(s2);
                    long timeTemp;
                    long.TryParse(recordTime, out timeTemp);
                    DateTime dtTimeTemp = t.AddMilliseconds(timeTemp);
                    int totalDays = (int) (System.DateTime.Now - dtTimeTemp).TotalDays;
                    Log.i(totalDays);
                    if (totalDays >= 1)
                    {
                        Log.i("from last time played: " + totalDays);
                    }
                }
            }

            // Each resume restarts recording, and the timer is replaced each time.
            StartTimeRecord();
        }

        /// <summary>
        /// Only a NotReachable state gives false; every other reachability state counts as online.
        /// </summary>
        public bool CheckisOnline()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }

            return true;
        }
    }
}
