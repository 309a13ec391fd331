/*
 * Holds one row of an achievement table, an integer Id and a Process string, filled by ReadRow
 * using the column numbers that GetFieldHeadIndex assigns.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDAchievementType
	{
		private EInt m_Id = 0;
		private string m_Process;
		
		public TDAchievementType() {
		}
		
		public void Reset() {
			
		}
		
		
		public int id {
			get { return m_Id; }
		}
		
		public string process {
			get { return m_Process;}
		}

		/// <summary>
		/// Reads fields until MoreFieldOnRow returns -1; a column whose filedIndex entry is neither
		/// 0 nor 1 matches no case, so nothing is stored for it.
		/// </summary>
		public void ReadRow (DataStreamReader dataR, int[] filedIndex) {
			int eachField = 0;
			
			while ((eachField = dataR.MoreFieldOnRow()) != -1) {
                    switch (filedIndex[eachField]) {
					case 0:	// Id
						
						m_Id = dataR.ReadInt();
						break; 
					case 1:	// Process
						
						m_Process = dataR.ReadString();
						break; 
				}
			}
		}
		
		public static Dictionary<string, int> GetFieldHeadIndex() {
			Dictionary<string, int> indexs = new Dictionary<string, int>(2);
			indexs.Add("Id",0);
			indexs.Add("Process",1);
			return indexs;
		}
		
	}
	
}
