/*
 * Bobs the object up and down on a sine wave around its starting position, with a random time
 * offset per instance; period scales time, so larger values bob faster.
 */
using UnityEngine;

public class WaterBob : MonoBehaviour
{
    [SerializeField]
    private float height = 0.1f;

    [SerializeField]
    private float period = 1;

    private Vector3 initialPosition;

    private float offset;

    private void Awake()
    {
        this.initialPosition = transform.position;
        this.offset = 1.0f - Random.value * 2.0f;
    }

    private void Update()
    {
        transform.position = this.initialPosition - Vector3.up * Mathf.Sin((Time.time + this.offset) * this.period) * this.height;
    }
}
