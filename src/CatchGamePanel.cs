/*
 * Runs the timed catch game. Opening the panel resets score and time, then counts "3", "2", "1"
 * and two blank steps at one second each. After that, m_IsStart lets Update tick the gold and bomb
 * creators and lets touch input move the player. A timer started in StartGame takes one second off
 * m_Time on each call until it reaches 0. EndGame then converts the score into tokens, records a
 * statement, cancels the timer, shows the "time-out" banner and finally opens the reward pop.
 * Touch handlers clamp the player's x and turn it to face the direction of movement.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Ixberex;
using HedgehogTeam.EasyTouch;
using DG.Tweening;
using SydaTia.Game;
using System;

namespace SydaTia.Game
{
    public class CatchGamePanel : AbstractAnimPanel
    {
        [SerializeField] private Text         m_TxtCountdown;
        [SerializeField] private Text         m_TxtScore;
        [SerializeField] private Text         m_TxtTime;
        [SerializeField] private CatchPlayer m_Player;
        [SerializeField] private RectTransform m_RectTrsMove;
        [SerializeField] private RectTransform m_RectTrsGiftParent;
        [SerializeField] private RectTransform m_RectTrsCriticalPos;

        /// <summary>
        /// There are five one-second steps, so the game starts about 5 s after opening. The two
        /// empty entries keep the label blank while the "time-go" banner, started at index 3,
        /// plays.
        /// </summary>
        private string[]         m_StrCountdowns = new string[] { "3", "2", "1", string.Empty, string.Empty };
        private bool m_IsStart;
        /// <summary>
        /// Length of a round in the units ReduceTime counts down. OnOpen copies it into m_Time on
        /// every open.
        /// </summary>
        private int MAX_GAME_TIME = 30;
        private GameObjectPool m_GameObjectPool;
        private ResLoader m_Loader;
        private GoldCreater m_GoldCreater;
        private BombCreater m_BombCreater;
        private int m_Score;
        private int m_Time;
        private int m_CountTimer;
        /// <summary>
        /// Holds the current facing as a Y rotation, 180 after moving right and 0 after moving
        /// left. It is not a signed direction.
        /// </summary>
        private float m_GestureFoward;
        private float m_V3LastSelfPosX;
        /// <summary>
        /// The player's x is clamped to ±this value, read once from m_RectTrsCriticalPos in
        /// OnUIInit.
        /// </summary>
        private float m_CriticalValue;
        private Vector2 tempPos;

        public bool GameIsStart
        {
            get { return m_IsStart; }
        }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            
            m_Loader = ResLoader.Allocate();
            GameObject goldObj = m_Loader.LoadSync("GoldItem") as GameObject;
            // The pools are registered once, at UI init. AddGoldItem later resets position,
            // velocity and sprite on each spawned object, because pooled objects keep their
            // previous state.
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("GoldItemPool", goldObj, -1, 5);
            GameObject bombObj = m_Loader.LoadSync("BombItem") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("BombItem", bombObj, 5, 2);
            
            m_Player.Init(this);
            // The handlers check m_IsStart, so touches during the countdown or after EndGame are
            // ignored.
            EasyTouch.On_TouchDown += OnTouhchDown;
            EasyTouch.On_TouchUp += On_TouchUp;
            EasyTouch.On_TouchStart += On_TouchStart;
            m_RectTrsMove.gameObject.SetActive(false);

            // Baseline for the first movement delta in OnTouhchDown, taken from the player's
            // starting x.
            m_V3LastSelfPosX = m_Player.transform.localPosition.x;
            m_CriticalValue = m_RectTrsCriticalPos.localPosition.x;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            TMonoSingleton<AudioMgr>.S.PlayBg("effect_catch_bg", true);
            m_Score = 0;
            m_Time = MAX_GAME_TIME;
            UpdateScore();
            UpdateTime();
            m_IsStart = false;
            m_TxtCountdown.gameObject.SetActive(false);
            ShowCountDown();
            m_Player.PlayAnim(CatchPlayerAnim.idle);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        #region 游戏逻辑

        public void PlayerColloderbomb()
        {
            // A bomb hit costs 10 points, floored at zero. For example, a score of 6 becomes -4
            // and then 0.
            m_Score -= 10;
            m_Score = m_Score < 0 ? 0 : m_Score;
            UpdateScore();
        }

        private void ShowCountDown()
        {
            m_TxtCountdown.gameObject.SetActive(true);
            StartCoroutine(ChangeCountdownText());
        }

        private IEnumerator ChangeCountdownText()
        {
            for (int i = 0; i < m_StrCountdowns.Length; i++)
            {
                m_TxtCountdown.text = m_StrCountdowns[i];
                if (i == 3)
                {
                    // Index 3 is the first blank entry, so the "time-go" banner slides through
                    // while the countdown label is empty.
                    HandleImgLRMove("time-go");
                }
                yield return new WaitForSeconds(1f);
            }

            m_TxtCountdown.gameObject.SetActive(false);
            // m_IsStart is set before StartGame so that the next Update starts ticking the
            // creators made there.
            m_IsStart = true;
            StartGame();
        }

        private void HandleImgLRMove(string imgName)
        {
            Image img = m_RectTrsMove.GetComponent<Image>();
            if (img != null)
            {
                img.sprite = GameExtensions.FindSprite(GameplayMgr.S.ResLoader, "ChristmasSpritesData", imgName);
                img.SetNativeSize();
            }
            // The banner enters from x -800, reaches 0 in 0.3 s, holds for 1 s and leaves to 800
            // in 0.3 s. Each call resets the start position, so the banner can be reused for
            // "time-out".
            m_RectTrsMove.localPosition = new Vector3(-800f, 23f, 0);
            m_RectTrsMove.gameObject.SetActive(true);
            DOTween.Sequence().Append(m_RectTrsMove.DOLocalMoveX(0f, 0.3f)).AppendInterval(1f)
                .Append(m_RectTrsMove.DOLocalMoveX(800f, 0.3f)).OnComplete(() =>
                {
                    m_RectTrsMove.gameObject.SetActive(false);
                });
        }

        private void StartGame()
        {
            AutoCreateGold();
            
            m_CountTimer = TMonoSingleton<Timer>.S.Post2Really(ReduceTime, 1, -1);
        }

        private void ReduceTime(int time)
        {
            m_Time--;

            // The time is clamped to 0 before EndGame, and UpdateTime still runs afterwards, so
            // the label ends on 0.
            if (m_Time <= 0)
            {
                m_Time = 0;
                EndGame();
            }
            
            UpdateTime();
        }

        private void EndGame()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("effect_catch_timeout");
            
            // The int cast truncates the reward. For example, a score of 37 at a token rate of 0.5
            // gives 37 × 20 × 0.5 = 370. SyncToken may then adjust this value, and the adjusted
            // value is what gets added and recorded.
            int earnTokens = (int)(m_Score * 20 * PlayerInfoMgr.GetTokenRate());
            earnTokens = PlayerInfoMgr.SyncToken(earnTokens);
            PlayerInfoMgr.AddTokens(earnTokens);
            PlayerInfoMgr.AddStatement(FromType.Surprise, 0f, earnTokens);

            // Cancelling the timer and clearing m_IsStart stops the creators in Update and blocks
            // touch input before the banner plays.
            TMonoSingleton<Timer>.S.Cancel(m_CountTimer);
            m_IsStart = false;
            HandleImgLRMove("time-out");
            // The 1.7 s delay lets the "time-out" banner finish its 0.3 + 1 + 0.3 s run before the
            // reward pop (CommonPopPanel) opens.
            this.CallWithDelay(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlayBg("bg_main", true);

                // The multiplier stays 0 when there is no TDAsdt row for the play-day count.
                // Otherwise it comes from today's catch count, which
                // CatchGoldPopPanel.StartCatchGame increments before opening this game.
                float multiply = 0;
                TDAsdt data = TDAsdtTable.GetData(DataClassHandler<GameData>.data.m_PlayDayCount);
                if (data != null)
                {
                    multiply = data.GetCatchCashByCount(DataClassHandler<GameData>.data.m_RecordDate.m_CatchToday);
                }

                UIMgr.S.OpenPanel(UIID.CommonPopPanel, this, PopType.Reward, earnTokens, multiply, null, true);
            }, 1.7f);
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;

            // The creators exist only after StartGame, so the null checks matter only if m_IsStart
            // were set without them.
            if (m_IsStart)
            {
                if (m_GoldCreater != null)
                {
                    m_GoldCreater.Tick(deltaTime);
                }

                if (m_BombCreater != null)
                {
                    m_BombCreater.Tick(deltaTime);
                }
            }
        }

        private void AutoCreateGold()
        {
            // New creators are made on each StartGame, replacing those from any earlier round.
            m_GoldCreater = new GoldCreater(0.2f);
            m_BombCreater = new BombCreater(5f);
        }

        public void AddGoldItem(GameObject gold)
        {
            gold.transform.SetParent(m_RectTrsGiftParent);
            gold.transform.localScale = Vector3.one;
            gold.transform.localEulerAngles = Vector3.zero;
            // Gifts spawn at a random x from RandomHelper.Range(-300, 300) and y 600. The velocity
            // is zeroed so that a recycled item does not keep its previous fall speed.
            gold.transform.localPosition = new Vector3(RandomHelper.Range(-300, 300), 600f, 0);
            gold.GetComponent<Rigidbody>().useGravity = true;
            gold.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Image img = gold.GetComponent<Image>();
            if (img != null)
            {
                // The sprite name is "ChristmasGift0" followed by the number from
                // RandomHelper.Range(1, 8).
                string imgName = string.Format("ChristmasGift0{0}", RandomHelper.Range(1, 8));
                img.sprite = GameExtensions.FindSprite(GameplayMgr.S.ResLoader, "ChristmasSpritesData", imgName);
                img.SetNativeSize();
            }
            Vector2 size = gold.GetComponent<RectTransform>().sizeDelta;
            // The collider is sized after SetNativeSize, so the hit box matches the chosen
            // sprite's size.
            gold.GetComponent<BoxCollider>().size = new Vector3(size.x, size.y, 1);
            
        }

        public void AddScore(int score)
        {
            m_Score += score;
            UpdateScore();
        }
        #endregion

        #region UI逻辑

        private void UpdateScore()
        {
            m_TxtScore.text = m_Score.ToString();
        }

        private void UpdateTime()
        {
            m_TxtTime.text = m_Time.ToString();
        }
        #endregion

        #region 输入

        private void On_TouchStart(Gesture gesture)
        {
            if (m_IsStart)
            {
                m_Player.PlayAnim(CatchPlayerAnim.run);
            }
        }

        private void On_TouchUp(Gesture gesture)
        {
            if (m_IsStart)
            {
                m_Player.PlayAnim(CatchPlayerAnim.idle);
            }
        }

        private void OnTouhchDown(Gesture gesture)
        {
            if (!m_IsStart)
            {
                return;
            }
            
            if (gesture != null)
            {
                // Converts the screen touch into this panel's local space, using the canvas
                // camera.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform(), gesture.position, GetComponent<Canvas>().worldCamera, out tempPos);

                float posX = tempPos.x;
                // Clamps x to the range ±m_CriticalValue. For example, with a value of 250, a
                // touch at 400 puts the player at 250 and a touch at -400 puts it at -250.
                posX = posX > m_CriticalValue ? m_CriticalValue : posX;
                posX = posX < -m_CriticalValue ? -m_CriticalValue : posX;
                m_Player.transform.SetLocalX(posX);
                // The delta from the last clamped x decides the facing. The new x then becomes the
                // baseline for the next touch.
                HnadlePlayerFoward(posX - m_V3LastSelfPosX);
                m_V3LastSelfPosX = posX;
            }
        }

        private void HnadlePlayerFoward(float gestureFoward)
        {
            if (gestureFoward == 0)
            {
                return;
            }

            // Because m_GestureFoward is 0 or 180, the product is always 0 while facing 0, so
            // every nonzero move reissues the turn. While facing 180, only a leftward move passes.
            // For example, a delta of -12 gives -2160, which is ≤ 0, so the player turns to 0.
            if (gestureFoward * m_GestureFoward <= 0)
            {
                m_GestureFoward = gestureFoward > 0 ? 180 : 0;
                // Killing the running tween first prevents two 0.05 s turns from fighting when
                // direction changes quickly.
                m_Player.transform.DOKill(false);
                m_Player.transform.DOLocalRotate(new Vector3(1f, m_GestureFoward, 1f), 0.05f);
            }
        }
        #endregion
    }
}
