/*
 * Keeps the player's tokens, cash and click points behind static accessors over the saved GameData
 * and changes them only through the Add methods. These refuse any decrease that would go below
 * zero and announce each accepted change on TSingleton<EventSystem>.S. The constructor loads the
 * data and then turns on auto-save. Two helpers turn a token balance into a payout rate and round
 * a token amount down to hundreds.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class PlayerInfoMgr : DataClassHandler<GameData>
    {
        public static int playerTokens
        {
            get { return m_Data.GetTokens(); }
        }

        public static float playerCashs
        {
            get { return m_Data.GetCashs(); }
        }

        public static int playerClicks
        {
            get { return m_Data.GetClicks(); }
        }

        /// <summary>
        /// These two static objects are separate from TSingleton&lt;EventSystem&gt;.S, which is
        /// where the Add methods below send their events.
        /// </summary>
        public static EventSystem itemEventSystem = new EventSystem();
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public PlayerInfoMgr()
        {
            Load();
            EnableAutoSave();
        }

        /// <summary>
        /// 增减玩家的游戏點數，并且发送OnClickAdd事件
        /// </summary>
        /// <param name="count">点数增量</param>
        /// <returns>返回是否加点成功</returns>
        public static bool AddClick(int count)
        {
            // Only a decrease can fail. With 30 clicks, a count of -40 would give -10, so
            // MoneyNotEnough is sent with 0 and nothing changes, while -30 is allowed and leaves
            // 0.
            if (count < 0 && playerClicks + count < 0)
            {
                TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 0);
                return false;
            }

            // A zero count returns true without touching the data or sending OnClickAdd.
            if (count != 0)
            {
                m_Data.AddClick(count);
                TSingleton<EventSystem>.S.Send(EventID.OnClickAdd, count);
            }

            return true;
        }

        /// <summary>
        /// 增减玩家的现金，并且发送OnCashsAdd事件
        /// </summary>
        /// <param name="count">金币增量</param>
        /// <returns>返回是否加点成功</returns>
        public static bool AddCash(float count)
        {
            // The rule is the same as in AddClick, in floats: with 5.5 cash, -6 is refused, while
            // 0 succeeds without an event.
            if (count < 0 && playerCashs + count < 0)
            {
                TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 0);
                return false;
            }

            if (count != 0)
            {
                m_Data.AddCashCount(count);
                TSingleton<EventSystem>.S.Send(EventID.OnCashsAdd, count);
            }

            return true;
        }

        /// <summary>
        /// 增减玩家的代币，并且发送OnTokensAdd事件
        /// </summary>
        /// <param name="count">代币增量</param>
        /// <returns>返回是否加分成功</returns>
        public static bool AddTokens(int count)
        {
            // Unlike the click and cash methods, a refusal here also shows a floating message to
            // the player.
            if (count < 0 && playerTokens + count < 0)
            {
                TSingleton<FloatMessage>.S.ShowMsg("You don't have enough Tokens");
                TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 0);
                return false;
            }

            // There is no zero check here, so a count of 0 still sends OnTokensAdd.
            m_Data.AddTokenCount(count);
            TSingleton<EventSystem>.S.Send(EventID.OnTokensAdd, count);
            return true;
        }

        /// <summary>
        /// 添加记账数据
        /// </summary>
        public static void AddStatement(FromType type, float cash, int token)
        {
            m_Data.m_AccountData.AddStatement(type, cash, token);
        }


        /// <summary>
        /// 获取结币折算比例
        /// </summary>
        public static float GetTokenRate()
        {
            // The tiers include their lower bound and run on without gaps from 3,700,000 upward.
            // For example, 3,800,000 gives 0.85 and 4,000,000 gives 0.80, and each higher tier
            // lowers the rate.
            if (playerTokens >= 3700000 && playerTokens < 3800000)
            {
                return 0.90f;
            }
            else if (playerTokens >= 3800000 && playerTokens < 3940000)
            {
                return 0.85f;
            }
            else if (playerTokens >= 3940000 && playerTokens < 4170000)
            {
                return 0.80f;
            }
            else if (playerTokens >= 4170000 && playerTokens < 4420000)
            {
                return 0.70f;
            }
            else if (playerTokens >= 4420000 && playerTokens < 4680000)
            {
                return 0.60f;
            }
            else if (playerTokens >= 4680000 && playerTokens < 4970000)
            {
                return 0.50f;
            }
            else if (playerTokens >= 4970000 && playerTokens < 5270000)
            {
                return 0.40f;
            }
            else if (playerTokens >= 5270000 && playerTokens < 5580000)
            {
                return 0.30f;
            }
            else if (playerTokens >= 5580000 && playerTokens < 5910000)
            {
                return 0.20f;
            }
            else if (playerTokens >= 5910000)
            {
                return 0.10f;
            }

            // Any balance under 3,700,000, zero or negative included, keeps the full rate of 1.
            return 1;
        }

        public static int SyncToken(int token)
        {
            // Integer division truncates toward zero, so 1,234 becomes 1,200. The floor of 100 is
            // applied after that, so 50 and -150 (which truncates to -100) both come back as 100.
            var re = token / 100;
            re = re * 100;

            re = Mathf.Max(100, re);
            return re;

        }
    }
}
