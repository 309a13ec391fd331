/*
 * Static helpers that pick or shuffle ints at random and split strings on '|'. They also count
 * down to timestamps held in GameData.data.m_RecoderTimeDate and format yesterday's date as text.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class UtilTools : TSingleton<UtilTools>
	{
		       /// <summary>
		       /// 生成N到M不重复的随机数组
		       /// </summary>
		public static int[] GetRandomArray(int Number, int minNum, int maxNum)
		{
			int j;
			int[] b = new int[Number];
			for (int i = 0; i < Number; i++)
			{
				// When a draw matches an earlier entry, it is discarded by stepping i back, so
				// that slot is drawn again until the value is new.
				int n = RandomHelper.Range(minNum, maxNum);
				int num = 0;
				for (j = 0; j < i; j++)
				{
					if (b[j] == n)
					{
						num++;
					}
				}
				if (num == 0)
				{
					b[i] = n;
				}
				else
				{
					i--;
				}
			}
			return b;
		}
		       /// <summary>
		       /// 抽选几个不重复的列表
		       /// </summary>
		public static List<int> GetRandomArray(List<int> lst, int sum)
		{
			// The method works on a copy, so the caller's list is not changed. Each pick is
			// removed, so no position is chosen twice, but equal values in the input can both
			// appear.
			List<int> tempLst = new List<int>();
			lst.ForEach(i =>
			{
				tempLst.Add(i);
			});
			if (tempLst.Count < sum)
			{
				Log.e("tempLst.Count = "+ tempLst.Count +"  sum = " + sum);
				return null;
			}

			List<int> tempLst2 = new List<int>();
			for (int i = 0; i < sum; i++)
			{
				int index = RandomHelper.Range(0, tempLst.Count);
				tempLst2.Add(tempLst[index]);
				tempLst.RemoveAt(index);
			}

			return tempLst2;
		}
		public static List<int> GetDisturbArray(List<int> lst)
		{
			List<int> tempLst = new List<int>();
			List<int> tempLst2 = new List<int>();
			lst.ForEach(i =>
			{
				tempLst.Add(i);
			});

			// The loop runs once per element and each time moves a random remaining item to the
			// result, so {1,2,3} can come back as {3,1,2}. An empty list gives an empty list.
			for (int i = tempLst.Count-1; i >=0; i--)
			{
				int index = RandomHelper.Range(0, tempLst.Count);
				tempLst2.Add(tempLst[index]);
				tempLst.RemoveAt(index);
			}

			return tempLst2;
		}	       /// <summary>
		       /// 字符分割处理
		       /// </summary>
		public static string[] GetArrStringSplit(string str)
		{
			string[] strarr = str.Split('|');
			return strarr;

		}
		       /// <summary>
		       /// 获取当天剩余的秒数
		       /// </summary>
		public static long GetCurDaySurplusSecond()
		{
			string timeStamp = GameData.data.m_RecoderTimeDate.m_CurDayEndTimeStamp;
			long diffSecond = timeStamp.GetLeftFromTimestamp();
			// A negative value means the stored day end has passed. The stamp is then refreshed
			// and the call repeats, ending only when the new stamp gives a value that is not
			// negative.
			if (diffSecond < 0)
			{
				GameData.data.m_RecoderTimeDate.RefreshCurDayEndTimeStamp();
				diffSecond = GetCurDaySurplusSecond();
			}

			return diffSecond;
		}
		public static long GetItemRefreshSurplusSecond()
		{
			string timeStamp = GameData.data.m_RecoderTimeDate.m_LastRefreshItemTime;
			// The elapsed seconds are subtracted from 28800 and the result is not clamped. With 3
			// hours elapsed it gives 28800 - 10800 = 18000, and after 8 hours it goes negative.
			long diffSecond = timeStamp.GetSecFromTimestamps();
			//8小时 距离上次的刷新时间
			return 8*60*60- diffSecond;
		}
		public static long GetCurWeekSurplusSecond()
		{
			string timeStamp = GameData.data.m_RecoderTimeDate.m_CurWeekEndTimeStamp;
			long diffSecond = timeStamp.GetLeftFromTimestamp();

			if (diffSecond < 0)
			{
				GameData.data.m_RecoderTimeDate.RefreshWeekEndTimeStamp();
				diffSecond = GetCurWeekSurplusSecond();
			}
			return diffSecond;
		}


		public static long GetTicketTwoNextTimeSecond()
		{
			string timeStamp = GameData.data.m_RecoderTimeDate.m_TicketTwoNextTimeStamp;
			long diffSecond = timeStamp.GetLeftFromTimestamp();

			if (diffSecond < 0)
			{
				GameData.data.m_RecoderTimeDate.RefreshTicketTwoNextTimeStamp();
				diffSecond = GetTicketTwoNextTimeSecond();
			}
			return diffSecond;
		}
		public static string GetYesterdayMonthStrDay()
		{
			string resTimeStr = string.Empty;
			var dateTime = DateTime.Now.AddDays(-1);
			resTimeStr = dateTime.ToString("MMMM");
			int day = dateTime.Day;
			// Days 10 to 19, and days whose last digit is 0 or 4 to 9, take th. So 11 gives 11th,
			// 22 gives 22nd and 23 gives 23rd.
			string suffix = (day / 10 == 1 || day % 10 > 3 || day % 10 == 0) ? "th" : (day % 10 == 1 ? "st" : day % 10 == 2 ? "nd" : "rd");
			return resTimeStr+" "+day+suffix;
		}
	}
}
