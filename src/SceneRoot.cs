using UnityEngine;

/// <summary>
/// Root object of one loaded track segment or backdrop. The scene gives its length along z, the
/// end mark where the next segment joins and the combined backdrop meshes; SceneAssetManager
/// stamps resName and type when it claims the root after loading.
/// </summary>
public class SceneRoot : MonoBehaviour
{
    /// <summary>
    /// Empty until claimed by SceneAssetManager.FindLoadedScene, so a scene must not set it.
    /// </summary>
    [HideInInspector]
    public string resName = string.Empty;
    [HideInInspector]
    public int type;

    public float length;
    public Transform _endMark;
    public GameObject combineRoot;

    Vector3 lastPosition;

    /// <summary>
    /// Moves the backdrop under a new segment, keeping where it was for RevertBGPosition.
    /// </summary>
    public void SetBGPosition(Vector3 pos)
    {
        lastPosition = transform.position;
        transform.position = pos;
    }

    /// <summary>
    /// Puts the backdrop back where it was before the last SetBGPosition.
    /// </summary>
    public void RevertBGPosition()
    {
        transform.position = lastPosition;
    }
}
