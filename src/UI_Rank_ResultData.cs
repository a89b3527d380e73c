using UnityEngine;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Sits on the results screen (UI_Balance): works out the endless-mode rank from the Rank table and
/// tells whether the best score now ranks above the best rank saved so far.
/// </summary>
public class UI_Rank_ResultData : MonoBehaviour
{
	/// <summary>
	/// Place of a score among the Rank rows: 1 + the rows scoring more, so a score below every row
	/// ranks at row count + 1 (the saved default of HistoryHighestRank).
	/// </summary>
	public static int GetRank(int score)
	{
		List<Rank> rankList = DataFileManager.Instance.GetData<Rank>("Rank");
		int rank = 1;
		for (int i = 0; i < rankList.Count; i++)
		{
			if (rankList[i].Score > score)
			{
				rank++;
			}
		}
		return rank;
	}

	/// <summary>
	/// True when the endless best score ranks above the best rank saved; UI_Rank_Result saves the
	/// new rank when it shows it.
	/// </summary>
	public bool IsRankUp()
	{
		return GetRank(SaveDataManager.HighScoreInEndless) < SaveDataManager.HistoryHighestRank;
	}
}
