/*
 * When a cohort is assigned, reads the integer stored under remoteName and replaces the mesh list
 * of the referenced Raycaster with one of five arrays.
 */
using UnityEngine;
using Juicy;

public class Cohort_MeshList : CohortBehaviour
{
    public string remoteName;
    public Raycaster raycasterToModify;
    public Mesh[] meshList0;
    public Mesh[] meshList1;
    public Mesh[] meshList2;
    public Mesh[] meshList3;
    public Mesh[] meshList4;

    protected override void OnCohortSet(Cohort cohort)
    {
        int cohortNum = cohort.GetInt(remoteName);
        // Values 0 to 4 pick the matching array, and any other value, such as -1 or 7, falls back
        // to meshList0.
        switch (cohortNum)
        {
            case 0:
                raycasterToModify.meshList = meshList0;
                break;
            case 1:
            raycasterToModify.meshList = meshList1;
                break;
            case 2:
            raycasterToModify.meshList = meshList2;
                break;
            case 3:
            raycasterToModify.meshList = meshList3;
                break;
            case 4:
            raycasterToModify.meshList = meshList4;
                break;
            default:
                raycasterToModify.meshList = meshList0;
                break;
        }

    }
}
