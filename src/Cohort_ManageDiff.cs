/*
 * Forwards the cohort's "diffstring" to DifficultyHolder and fires invokeOnChange, but only when
 * the string splits into exactly four pipe-separated parts.
 */
using Juicy;
using UnityEngine;

public class Cohort_ManageDiff : CohortBehaviour
{
    public UnityEvent_Base invokeOnChange;
    public string testString;

    protected override void OnCohortSet(Cohort cohort)
    {
        string _value = cohort.GetString("diffstring");

        string[] _parsed = _value.Split(char.Parse("|"));
        // For example, "a|b|c|d" passes, while "a|b|c" or an empty string (one part) is ignored
        // without invoking anything.
        if (_parsed.Length == 4)
        {
            Debug.Log("String passed to DiffHolder");
            DifficultyHolder.ParseString(_value);
            invokeOnChange.Invoke();
        }

    }
}
