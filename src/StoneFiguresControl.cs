using UnityEngine;

/// <summary>
/// Stone figures that play their animation once when the player comes within a distance
/// (simpleData, default 10) ahead of them.
/// </summary>
public class StoneFiguresControl : MonoBehaviour
{
    float distance = 10f;
    bool played = false;
    Transform playerObj;

    void Start()
    {
        ScenceInteractItem item = GetComponent<ScenceInteractItem>();
        if (!string.IsNullOrEmpty(item.InnerData.simpleData))
        {
            distance = System.Convert.ToSingle(item.InnerData.simpleData);
        }
    }

    void Update()
    {
        if (played || !GameFlow.Instance.LocalPlayerObj)
        {
            return;
        }
        if (playerObj == null)
        {
            playerObj = GameFlow.Instance.LocalPlayerObj.transform;
        }

        if (transform.position.z - playerObj.position.z < distance)
        {
            played = true;
            Animation anim = GetComponentInChildren<Animation>();
            if (anim)
            {
                anim.Play();
            }
        }
    }
}
