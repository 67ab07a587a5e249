/*
 * Holds ranking entries in insertion order until Sort reorders them with the caller's comparer;
 * GetContainer returns the live list, not a copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankDataContainer
{
	public delegate int SortFunc(UserScoreInfo a, UserScoreInfo b);
	
	List<UserScoreInfo> m_listRankData = new List<UserScoreInfo>();
	
	public void Clear()
	{
		m_listRankData.Clear();
	}
	
	public List<UserScoreInfo> GetContainer()
	{
		return m_listRankData;
	}
	
	public int GetCount()
	{
		return m_listRankData.Count;
	}
	
	public void Add(UserScoreInfo newData)
	{
		m_listRankData.Add(newData);
	}
	
	public UserScoreInfo GetAt(int index)
	{
		// Out-of-range indexes, negative ones included, give null instead of throwing.
		if( 0 > index || index >= m_listRankData.Count ) {
			return null;
		}
		return m_listRankData[index];
	}
	
	public void Sort(IComparer<UserScoreInfo> funcSort)
	{
		m_listRankData.Sort(funcSort);
	}
	
	public UserScoreInfo Find(string userID)
	{
		foreach( UserScoreInfo pcInfo in m_listRankData ) {
			if( pcInfo.score.Id == userID ) {
				return pcInfo;
			}
		}
		return null;
	}
	
	public int GetRank(string userID)
	{
		// Rank is the 1-based list position, so a user not in the list gets 0.
		int nIndex = m_listRankData.FindIndex( info => info.GetUserID() == userID );
		return nIndex + 1;
	}
}
