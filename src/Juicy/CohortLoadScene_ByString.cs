/*
 * Loads a fixed scene when the cohort's string parameter is found, or is not found, in a list of
 * values; the exclude flag chooses which of the two.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Juicy
{
    [DefaultExecutionOrder(-31900)]
    [AddComponentMenu("JalvaTix/CohortLoadScene_ByString")]
    public class CohortLoadScene_ByString : CohortBehaviour
    {
        public string parameterName = "ABTestVariantName";
        public string sceneName;
        public List<string> parameterValues;
        public bool exclude;

        protected override void OnCohortSet(Cohort cohort)
        {
            var parameterValue = cohort.GetString(parameterName);
            // A missing parameter yields GetString's fallback, which is matched like any other
            // value.
            bool contains = parameterValues.Contains(parameterValue);

            // if parameter value is in included list
            if ((contains && !exclude) || (!contains && exclude))
            {
                // Loads when contains differs from exclude: with values [A, B] and exclude false,
                // A loads the scene; with exclude true, only values outside the list, such as C,
                // do.
                SceneManager.LoadScene(sceneName);
            }
        }
    }
}
