/*
 * Reads a '|'-separated difficulty string and applies the pieces it recognises; currently only the
 * ball count piece is acted on.
 */
using UnityEngine;

public class DifficultyHolder : MonoBehaviour
{

    public static void ParseString(string _toParse)
    {
        string[] allStrat = _toParse.Split(new char[] { '|' });
        for (int a = 0; a < allStrat.Length; a++)
        {
            ParseNumberOfBalls(allStrat[a]);
        }
        
    }

    /// <summary>
    /// Only a piece containing "nbball" with exactly one colon and an integer after it is used, so
    /// "nbball:3" sets the player's ball count to 3; anything else is ignored.
    /// </summary>
    static void ParseNumberOfBalls(string _st)
    {
        if (!_st.Contains("nbball"))
            return;

        string[] data = _st.Split(new char[] { ':' });
        if(data.Length == 2)
        {
            int tempInt = 0;
            if (int.TryParse(data[1], out tempInt))
            {
                PlayerClick.instance.numberOfBallsForPlayer = tempInt;
            }      
        }
    }
}
