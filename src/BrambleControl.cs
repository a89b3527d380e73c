using UnityEngine;

/// <summary>
/// Brambles kill a player who runs into them unless invincible; a pet's ice skill withers them
/// (DoAnimation), after which they are harmless.
/// </summary>
public class BrambleControl : MonoBehaviour
{
    bool withered = false;

    public void DoAnimation()
    {
        withered = true;
        if (collider)
        {
            collider.enabled = false;
        }
        Animation anim = GetComponentInChildren<Animation>();
        if (anim)
        {
            anim.Play();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (withered)
        {
            return;
        }
        PlayerBehaviour pb = other.GetComponent<PlayerBehaviour>();
        if (pb && GameFlow.Instance.CurrentMode != null && !GameFlow.Instance.CurrentMode.invincible)
        {
            pb.Dead();
        }
    }
}
