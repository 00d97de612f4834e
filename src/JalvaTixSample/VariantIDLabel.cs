/*
 * Shows the cohort's variant ID in the attached Text once a cohort is set, using the Text cached
 * in OnAwake; like CohortBackgroundColor it runs at order -31900.
 */
using Juicy;

using UnityEngine;
using UnityEngine.UI;

namespace JalvaTixSample
{

    [DefaultExecutionOrder(-31900)]
    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(VariantIDLabel))]
    public class VariantIDLabel : CohortBehaviour
    {

        Text text;

        protected override void OnCohortSet(Cohort cohort)
        {
            text.text = $"AB Test Variant ID = {cohort.variantID}";
        }

        protected override void OnAwake()
        {
            text = GetComponent<Text>();
        }

    }

}
