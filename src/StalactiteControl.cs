/*
 * A stalactite that falls as the player approaches. Start finds the ground point below it and
 * reads the trigger distance from the item's simpleData. Update sets a trigger flag once the
 * player is within range, then plays the shake animation once and adds a Rigidbody so that Unity
 * gravity drops it. After the shake ends and it is within 0.2 of the ground, Update removes the
 * physics, plays the shatter animation and returns the object to InteractAssetManager.
 */
using GameCommon;
using UnityEngine;

public class StalactiteControl : MonoBehaviour
{
    Animation animation;
    ScenceInteractItem item;
    Transform mTrans;
    /// <summary>
    /// The trigger distance, 4 by default. Its sign chooses the trigger rule in Update.
    /// </summary>
    float disMax = 4;
    bool Ishuangdong = true;
    bool IsStart;
    RaycastHit hit;

    Vector3 dangbanPos;

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = GameFlow.Instance.LocalPlayerObj.transform;
            }

            return mTrans;
        }
    }

    void Start()
    {
        Ishuangdong = true;
        item = GetComponent<ScenceInteractItem>();
        animation = transform.GetComponentInChildren<Animation>();
        if (item == null)
        {
            Destroy(this);
            return;
        }

        // Hits only the Default layer within 100 units below the stalactite. With no hit,
        // dangbanPos stays at the zero vector, so the landing check compares against y 0.2.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, 100, 1))
        {
            dangbanPos = hit.point;
        }

        if (!string.IsNullOrEmpty(item.InnerData.simpleData))
        {
            // Convert.ToSingle uses the current culture and throws on text that is not a number.
            disMax = System.Convert.ToSingle(item.InnerData.simpleData);
        }
    }

    void Update()
    {
        if (!cachedTransform)
        {
            return;
        }

        // A negative distance triggers once the player is more than that distance past the item;
        // with -3, the player's z must exceed the item's z by more than 3. IsStart never resets.
        if (disMax < 0)
        {
            if (this.cachedTransform.position.z - item.transform.position.z > -disMax)
            {
                IsStart = true;
            }
        }
        else
        {
            // A positive distance triggers once the item is less than that far ahead; with 4, an
            // item at z 50 and a player at z 47 give 3 < 4.
            if (item.transform.position.z - this.cachedTransform.position.z < disMax)
            {
                IsStart = true;
            }
        }

        if (IsStart)
        {

            // Ishuangdong is cleared after the first pass, so the shake sound, the animation and
            // the added Rigidbody happen once.
            if (animation != null && Ishuangdong)
            {
                if (transform.GetComponent<Rigidbody>() == null)
                    gameObject.AddComponent<Rigidbody>();

                AudioController.Instance.Play(SoundID.StalactiteShake, false, 3);
                animation.Play("huangdong");
                Ishuangdong = false;
            }

            if (!animation.IsPlaying("huangdong"))
            {
                // Counts as landed within 0.2 units above the ground point found in Start.
                if (transform.position.y <= dangbanPos.y + 0.2f)
                {
                    if (transform.GetComponent<Rigidbody>() != null)
                    {
                        // Removing the collider and the Rigidbody stops the fall and any further
                        // collisions. The Rigidbody check keeps this from repeating on later
                        // frames.
                        Destroy(transform.GetComponent<BoxCollider>());
                        Destroy(transform.GetComponent<Rigidbody>());
                    }

                    animation["zhongrushi_posui"].wrapMode = WrapMode.Once;
                    animation.Play("zhongrushi_posui");

                    InteractAssetManager.Instance.RecycleItem(this.gameObject, 0.9f);
                }
            }


        }
    }
}
