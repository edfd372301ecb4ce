using UnityEngine;

/// <summary>
/// The rank of a total score: the first rank whose threshold the total reaches, else the last.
/// </summary>
public class ScoreRank
{
	private static readonly int[] thresholds = { 1000, 500, 200, 0 };
	private static readonly string[] ranks = { "S", "A", "B", "C" };

	public int totalScore;
	public string rank;

	public void Init( int totalScore )
	{
		this.totalScore = totalScore;
		int i = 0;
		while ( i < ranks.Length - 1 && totalScore < thresholds[ i ] )
		{
			i ++;
		}
		rank = ranks[ i ];
	}
}
