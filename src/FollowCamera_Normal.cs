using UnityEngine;

/// <summary>
/// The run's follow camera: adds a smoothed height while flying or gliding (ForceSmoothY) and
/// moves to the other side of the track when the player turns round.
/// </summary>
public class FollowCamera_Normal : FollowCameraBase
{
    public bool ForceSmoothY = false;

    float followY;
    float side = 0f;
    float targetSide = 0f;

    /// <summary>
    /// pitch is the player's turn around y; 180 puts the camera on the other side of the track.
    /// </summary>
    public void SwicthToOtherSide(float pitch)
    {
        targetSide = pitch;
    }

    protected override void Place(Vector3 targetPos, Vector3 offset, Quaternion rot)
    {
        followY = ForceSmoothY ? Mathf.Lerp(followY, targetPos.y, Time.deltaTime * 3f) : targetPos.y;
        // Turns the short way round, at most 360 degrees a second.
        float delta = Mathf.Repeat(targetSide - side + 180f, 360f) - 180f;
        side += Mathf.Clamp(delta, -Time.deltaTime * 360f, Time.deltaTime * 360f);

        Quaternion turn = Quaternion.Euler(0f, side, 0f);
        transform.position = new Vector3(targetPos.x, followY, targetPos.z) + turn * offset;
        transform.rotation = turn * rot;
    }
}
