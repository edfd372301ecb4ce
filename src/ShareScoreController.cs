/*
 * Keeps a set of scores, their total and a ScoreRank built from that total, and shows them in
 * labels. The overlay can only be shown after SetScore has run.
 */
using UnityEngine;

public class ShareScoreController : MonoBehaviour
{
    public UILabel score1Label;
    public UILabel score2Label;
    public UILabel score3Label;
    public UILabel totalScoreLabel;
    public UILabel rankLabel;

    private int[] scores;
    public ScoreRank scoreRank;

    private bool hasScore;

    public void SetScore(int[] scores)
    {
        this.scores = scores;

        scoreRank = new ScoreRank();
        int totalScore = 0;
        // At least three entries are needed for the labels, and the total sums all of them: {10,
        // 20, 30} gives 60, which is passed to ScoreRank.Init.
        foreach (int score in scores) {
            totalScore += score;
        }
        scoreRank.Init(totalScore);

        score1Label.text = scores[0].ToString();
        score2Label.text = scores[1].ToString();
        score3Label.text = scores[2].ToString();
        totalScoreLabel.text = totalScore.ToString();
        rankLabel.text = scoreRank.rank;

        hasScore = true;
    }

    public bool HasScore()
    {
        return hasScore;
    }

    public void Show()
    {
        if (!hasScore) return;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
