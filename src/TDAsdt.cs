/*
 * Holds one row of a reward table, keyed by day, whose four string columns each encode pairs of a
 * count and a reward, and answers reward lookups by count for four mini-games. ReadRow fills only
 * the raw strings. Reset must run after it to parse them into dictionaries, because the
 * Get...ByCount methods read those dictionaries and would throw on null before Reset. Every getter
 * returns 0 once PlayerInfoMgr.playerCashs exceeds MAX_CASH, whatever the table holds.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class TDAsdt
    {
        private Dictionary<int, float> m_dictScratchHack;
        private Dictionary<int, int> m_dictWheelHack;
        private Dictionary<int, float> m_dictCatchHack;
        private Dictionary<int, int> m_dictFlop;

        private EInt m_Day = 0;
        private string m_Aasdg;
        private string m_Wheel;
        private string m_CatchGold;
        private string m_Flop;

        /// <summary>
        /// Threshold compared against PlayerInfoMgr.playerCashs: a value of 9 forces every lookup
        /// to 0, while exactly 8 still returns the table value.
        /// </summary>
        private float MAX_CASH = 8;

        #region 读表
        public TDAsdt()
        {
        }

        /// <summary>
        /// Each call replaces all four dictionaries with new ones, so running it again after
        /// another ReadRow does not mix in pairs from before.
        /// </summary>
        public void Reset()
        {
            SetScratchHack();
            SetWheelHack();
            SetCatchGoldHack();
            SetFlopHack();
        }

        //刮刮乐hack
        void SetScratchHack()
        {
            // Pairs are separated by '|' and each pair is 'key-value'; for example "1-0.5|2-1.2"
            // gives {1: 0.5, 2: 1.2}. A key that appears twice makes Dictionary.Add throw and
            // stops the parse.
            m_dictScratchHack = new Dictionary<int, float>();
            if (m_Aasdg != null)
            {
                List<string> listPath = Helper.String2ListString(m_Aasdg, "|");
                foreach (var item in listPath)
                {
                    List<string> listPair = Helper.String2ListString(item, "-");
                    m_dictScratchHack.Add(int.Parse(listPair[0]), float.Parse(listPair[1]));
                }
            }
        }

        //转盘hack
        void SetWheelHack()
        {
            // Same 'key-value|key-value' layout as the scratch string, but both sides are parsed
            // as int.
            m_dictWheelHack = new Dictionary<int, int>();
            if (m_Wheel != null)
            {
                List<string> listPath = Helper.String2ListString(m_Wheel, "|");
                foreach (var item in listPath)
                {
                    List<string> listPair = Helper.String2ListString(item, "-");
                    m_dictWheelHack.Add(int.Parse(listPair[0]), int.Parse(listPair[1]));
                }
            }
        }

        //捡金币hack
        void SetCatchGoldHack()
        {
            m_dictCatchHack = new Dictionary<int, float>();
            if (m_CatchGold != null)
            {
                List<string> listPath = Helper.String2ListString(m_CatchGold, "|");
                foreach (var item in listPath)
                {
                    List<string> listPair = Helper.String2ListString(item, "-");
                    m_dictCatchHack.Add(int.Parse(listPair[0]), float.Parse(listPair[1]));
                }
            }
        }

        //翻翻车hack
        void SetFlopHack()
        {
            m_dictFlop = new Dictionary<int, int>();
            if (m_Flop != null)
            {
                List<string> listPath = Helper.String2ListString(m_Flop, "|");
                foreach (var item in listPath)
                {
                    List<string> listPair = Helper.String2ListString(item, "-");
                    m_dictFlop.Add(int.Parse(listPair[0]), int.Parse(listPair[1]));
                }
            }
        }

        /// <summary>
        /// TryGetValue writes 0 on a miss, so a count with no entry returns 0. With table {3: 0.5},
        /// count 3 gives 0.5 when playerCashs is 6 and 0 when it is 9.
        /// </summary>
        public float GetCashByCount(int count)
        {
            float cash = 0;
            m_dictScratchHack.TryGetValue(count, out cash);
			if(PlayerInfoMgr.playerCashs > MAX_CASH)
			{
				cash = 0;
			}

            return cash;
        }

        public int GetWheelRewardByCount(int count)
        {
            // TryGetValue sets reward to 0 when count is absent, so a missing entry returns 0, the
            // same value the cash cap produces.
            int reward = -1;
            m_dictWheelHack.TryGetValue(count, out reward);
			if(PlayerInfoMgr.playerCashs > MAX_CASH)
			{
				reward = 0;
			}

            return reward;
        }

        public float GetCatchCashByCount(int count)
        {
            float cash = 0;
            m_dictCatchHack.TryGetValue(count, out cash);
			if(PlayerInfoMgr.playerCashs > MAX_CASH)
			{
				cash = 0;
			}

            return cash;
        }

        public int GetFlopRewardByCount(int count)
        {
            int reward = 0;
            m_dictFlop.TryGetValue(count, out reward);
			if(PlayerInfoMgr.playerCashs > MAX_CASH)
			{
				reward = 0;
			}

            return reward;
        }

        public int day
        {
            get { return m_Day; }
        }

        public string aasdg
        {
            get { return m_Aasdg;}
        }

        public string wheel
        {
            get { return m_Wheel;}
        }

        public string catchGold
        {
            get { return m_CatchGold; }
        }

        public string flop
        {
            get { return m_Flop;}
        }

        /// <summary>
        /// Stores only the raw strings; the lookup dictionaries stay as they were until Reset runs.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int eachField = 0;

            while ((eachField = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[eachField])
                {
                    case 0: // Day
                        m_Day = dataR.ReadInt();
                        break;
                    case 1: // Aasdg
                        m_Aasdg = dataR.ReadString();
                        break;
                    case 2: // Wheel
                        m_Wheel = dataR.ReadString();
                        break;
                    case 3: // CatchGold
                        m_CatchGold = dataR.ReadString();
                        break;
                    case 4: // Flop
                        m_Flop = dataR.ReadString();
                        break;
                }
            }
        }
        #endregion
        /// <summary>
        /// Each number here must stay in step with the matching case in ReadRow, since ReadRow
        /// switches on these numbers.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexs = new Dictionary<string, int>(5);
            indexs.Add("Day", 0);
            indexs.Add("Aasdg", 1);
            indexs.Add("Wheel", 2);
            indexs.Add("CatchGold", 3);
            indexs.Add("Flop", 4);
            return indexs;
        }
    }

}
