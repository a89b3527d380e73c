/*
 * Turns this object every frame, in edit mode too, to face the main camera. limitAxis "x", "y" or
 * "z" swaps that coordinate of the camera position for this object's own; anything else aims
 * straight at the camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Art_LookCamera : MonoBehaviour {
    public string limitAxis;//x,y,z

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        Vector3 lookPoint = Vector3.zero;
        Vector3 target = Camera.main.transform.position;
        if (string.IsNullOrEmpty(limitAxis)) {
            lookPoint = target;
        } else {
            // Matching is case-sensitive after trimming, so "X" falls through to a plain look.
            if (limitAxis.Trim() == "x") {
                lookPoint = new Vector3(transform.position.x, target.y, target.z);
            } else if (limitAxis.Trim() == "y") {
                // With "y" the target sits at this object's height, so it only turns about the
                // vertical axis.
                lookPoint = new Vector3(target.x, transform.position.y, target.z);
            } else if (limitAxis.Trim() == "z") {
                lookPoint = new Vector3(target.x, target.y, transform.position.z);
            } else {
                lookPoint = target;
            }
        }
        transform.LookAt(lookPoint);
    }
}
