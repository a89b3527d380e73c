/*
 * Spins the object about a random axis drawn once at start, turning rotateSpeed degrees per frame,
 * a value between 0.1 and 1.
 */
using UnityEngine;

public class RandomRotate : MonoBehaviour
{
    private Vector3 lockAxis;

    public float rotateSpeed;

    private void Start()
    {
        lockAxis = Random.rotationUniform.eulerAngles;
        rotateSpeed = Random.Range(0.1f, 1f);
    }

    private void Update()
    {
        base.transform.Rotate(lockAxis * Time.deltaTime, rotateSpeed);
    }
}
