/*
 * Spins its object about a fixed axis at rotateSpeed degrees per second; scaling by Time.deltaTime
 * keeps the speed independent of frame rate.
 */
using UnityEngine;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Rotate))]
    public class Rotate : MonoBehaviour
    {

        public float rotateSpeed = 90;
        public Vector3 rotateAxis = new Vector3(.5f, 1, .25f);

        void Update()
        {
            transform.Rotate(rotateAxis, rotateSpeed * Time.deltaTime);
        }

    }

}
