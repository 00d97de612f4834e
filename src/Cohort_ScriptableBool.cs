/*
 * Copies the cohort boolean named boolName into the shared Variable_Bool, then fires
 * invokeOnChange.
 */
using Juicy;
using UnityEngine;

public class Cohort_ScriptableBool : CohortBehaviour
{
    public Variable_Bool variableBoolToSet;
    public string boolName;

    public UnityEvent_Base invokeOnChange;

    protected override void OnCohortSet(Cohort cohort)
    {
        bool _value = cohort.GetBool(boolName);
        variableBoolToSet.runtimeValue = _value;

        invokeOnChange.Invoke();
    }
}
