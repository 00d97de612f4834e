/*
 * Shows or hides every object in rankingButton together, and OnOpenCanvas hides them all. It also
 * holds a static leaderboard ID string.
 */
using UnityEngine;

public class GameCenterScript : MonoBehaviour
{
    public GameObject[] rankingButton;
    public static string rankingIDAndroid = "YOUR_LEADERBOARD_ID";

    public void OnOpenCanvas()
    {
        ShowRankingButton(false);
    }

    public void ShowLeaderboard()
    {

    }

    public static void ReportScoreToLeaderboard(int _finishedLevel)
    {
        
    }

    public void ShowRankingButton(bool _shouldShow)
    {
        for (int i = 0; i < rankingButton.Length; i++)
        {
            rankingButton[i].SetActive(_shouldShow);
        }
    }

}
