/*
 * Sets the attached Camera's background to the cohort's "Background" colour once a cohort is set,
 * using the Camera cached in OnAwake; order -31900 runs it before ABTestManagerBase's -31799.
 */
using Juicy;

using UnityEngine;

namespace JalvaTixSample
{

    [DefaultExecutionOrder(-31900)]
    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(CohortBackgroundColor))]
    public class CohortBackgroundColor : CohortBehaviour
    {

        Camera cameraComponent;

        protected override void OnCohortSet(Cohort cohort)
        {
            cameraComponent.backgroundColor = cohort.GetColor("Background");
        }

        protected override void OnAwake()
        {
            cameraComponent = GetComponent<Camera>();
        }

    }

}
