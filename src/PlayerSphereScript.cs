/*
 * Drives a ball's look. It swaps the shared material for a color or finish material taken from the
 * Raycaster singleton, and switches the particle trail between world-space and custom-space
 * simulation. Enabling the object hides the trail and resets it to world space.
 */
using UnityEngine;

public class PlayerSphereScript : MonoBehaviour
{
    Transform selfTransform;
    /// <summary>
    /// Caches the Transform on first access, and later reads reuse it.
    /// </summary>
    public Transform SelfTransform
    {
        get
        {
            if (selfTransform == null)
            {
                selfTransform = GetComponent<Transform>();
            }
            return selfTransform;
        }
    }

    public GameObject finishBallGameObject;

    public MeshRenderer selfMeshRenderer;


    public GameObject trailGameObject;

    private void OnEnable()
    {
        if (trailGameObject != null)
        {
            trailGameObject.SetActive(false);
            SetPSSpace(true);
        }
    }

    public void TurnToColor(int _colorIndex)
    {
        selfMeshRenderer.sharedMaterial = Raycaster.instance.GetListOfMaterials()[_colorIndex];
    }

    public void TurnToFinishBall()
    {
        selfMeshRenderer.sharedMaterial = Raycaster.instance.finishBallMaterial;
    }


    /// <summary>
    /// false activates the trail and simulates its particles relative to
    /// Raycaster.instance.shapeParent, so they move with that transform; true leaves the trail's
    /// active state unchanged.
    /// </summary>
    public void SetPSSpace(bool _worldSpace)
    {
        if (trailGameObject == null) return;
        {
            var main = trailGameObject.GetComponent<ParticleSystem>().main;
            if (_worldSpace)
            {
                main.simulationSpace = ParticleSystemSimulationSpace.World;
            }
            else
            {
                trailGameObject.SetActive(true);
                main.simulationSpace = ParticleSystemSimulationSpace.Custom;
                main.customSimulationSpace = Raycaster.instance.shapeParent;
            }
        }
    }
}
