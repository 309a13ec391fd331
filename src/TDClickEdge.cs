/*
 * Holds one row of a click configuration table. ReadRow reads six raw columns, and five of them
 * are comma-separated number lists that Reset turns into Edges, Counts, CDs, ADEdges and ADRates.
 * Reset has to follow ReadRow, because before it runs the list properties return null. Each list
 * is built on its own, so nothing here checks that the lists line up in length.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class TDClickEdge
    {
        private EInt m_Id = 0;
        private string m_ClickEdge;
        private string m_ClickAd;
        private string m_RateAd;
        private string m_ClickCount;
        private string m_ClickCd;

        List<int> m_Edges;
        List<int> m_Counts;
        List<float> m_CDs;
        List<int> m_ADs;
        List<int> m_ADRates;

        #region 读表
        
        public TDClickEdge() {
        }

        public List<int> Edges
        {
            get
            {
                return m_Edges;
            }
        }

        public List<int> Counts
        {
            get
            {
                return m_Counts;
            }
        }

        public List<float> CDs
        {
            get
            {
                return m_CDs;
            }
        }

        /// <summary>
        /// Exposes m_ADs, which is parsed from the ClickAd column.
        /// </summary>
        public List<int> ADEdges
        {
            get
            {
                return m_ADs;
            }
        }

        public List<int> ADRates
        {
            get
            {
                return m_ADRates;
            }
        }

        /// <summary>
        /// Each reader first assigns an empty list, so a null or empty column leaves an empty list
        /// rather than null, and a rerun drops the earlier values.
        /// </summary>
        public void Reset()
        {
            ReadClickEdges();
            ReadClickCounts();
            ReadClickCDs();
            ReadClickADCounts();
            ReadADRates();
        }

        void ReadClickEdges()
        {
            m_Edges = new List<int>();

            if (string.IsNullOrEmpty(clickEdge))
            {
                return;
            }

            // For example "3,5,8" becomes [3, 5, 8], and the list returned by String2ListInt
            // replaces the empty one assigned above.
            m_Edges = Helper.String2ListInt(clickEdge, ",");
        }

        void ReadClickCounts()
        {
            m_Counts = new List<int>();

            if (string.IsNullOrEmpty(clickCount))
            {
                return;
            }

            m_Counts = Helper.String2ListInt(clickCount, ",");
        }

        void ReadClickCDs()
        {
            m_CDs = new List<float>();

            if (string.IsNullOrEmpty(clickCd))
            {
                return;
            }

            // Cooldowns are parsed as floats, so "1.5,2" becomes [1.5, 2]; the other four lists
            // hold ints.
            m_CDs = Helper.String2ListFloat(clickCd, ",");
        }

        void ReadClickADCounts()
        {
            m_ADs = new List<int>();

            if (string.IsNullOrEmpty(clickAd))
            {
                return;
            }

            m_ADs = Helper.String2ListInt(clickAd, ",");
        }

        void ReadADRates()
        {
            m_ADRates = new List<int>();

            if (string.IsNullOrEmpty(rateAd))
            {
                return;
            }

            m_ADRates = Helper.String2ListInt(rateAd, ",");
        }
        
        public int id
        {
            get { return m_Id; }
        }
        
        public string clickEdge {
            get { return m_ClickEdge;}
        }
        
        public string clickAd {
            get { return m_ClickAd; }
        }
        
        public string rateAd {
            get { return m_RateAd; }
        }
        
        public string clickCount {
            get { return m_ClickCount; }
        }
        
        public string clickCd {
            get { return m_ClickCd; }
        }

        /// <summary>
        /// The switch uses filedIndex[eachField] rather than eachField itself, so the slot a column
        /// fills depends on the map built from GetFieldHeadIndex, not on where the column sits in
        /// the row.
        /// </summary>
        public void ReadRow (DataStreamReader dataR, int[] filedIndex) {
			int eachField = 0;
			
			while ((eachField = dataR.MoreFieldOnRow()) != -1) {
                    switch (filedIndex[eachField]) {
					case 0:	// Id
						
						m_Id = dataR.ReadInt();
						break; 
					case 1:	// ClickEdge
						
						m_ClickEdge = dataR.ReadString();
						break; 
					case 2:	// ClickAd
						
						m_ClickAd = dataR.ReadString();
						break; 
					case 3:	// RateAd
						
						m_RateAd = dataR.ReadString();
						break; 
					case 4:	// ClickCount
						
						m_ClickCount = dataR.ReadString();
						break; 
					case 5:	// ClickCd
						
						m_ClickCd = dataR.ReadString();
						break; 
				}
			}
        }
        
        #endregion
        
        /// <summary>
        /// The capacity of 6 matches the six names added, and each number must stay in step with
        /// the case of the same number in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex() {
			Dictionary<string, int> indexs = new Dictionary<string, int>(6);
            indexs.Add("Id",0);
            indexs.Add("ClickEdge",1);
            indexs.Add("ClickAd",2);
            indexs.Add("RateAd",3);
            indexs.Add("ClickCount",4);
            indexs.Add("ClickCd",5);
			return indexs;
		}
        
    }
}
