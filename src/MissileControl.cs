/*
 * Drives a projectile toward the player once the player comes close. Start reads the trigger
 * distance from the item's data. In boss mode Start also turns the object into a fireball with a
 * physics body and effect. Update moves it along its forward axis while in range, and a boss
 * fireball that hits the ground cube plays an impact effect and returns to the item pool.
 */
using UnityEngine;

/// <summary>
/// 飞弹控制器
/// </summary>
public class MissileControl : MonoBehaviour
{
    /// <summary>
    /// World units per second along the missile's forward direction.
    /// </summary>
    const float speed = 2f;

    PlayerBehaviour pb;
    Vector3 dir;
	Transform mTrans;
    ScenceInteractItem item;
	
	/// <summary>
	/// This returns the local player's transform, fetched again whenever the cached one is gone.
	/// </summary>
	public Transform cachedTransform
	{
		get
		{
			if(mTrans == null)
			{
				mTrans = GameFlow.Instance.LocalPlayerObj.transform;
			}
			return mTrans;
		}
	}
    /// <summary>
    /// Z gap to the player at which the missile starts moving; simpleData overrides it, so "12"
    /// starts it 12 units out.
    /// </summary>
    float disMax = 5f;
    bool bossMode;
    bool soundPlayed;
    GameObject effectObj;
    bool checkedRealeye = false;

    void Start()
    {
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        item = GetComponent<ScenceInteractItem>();
        if (!string.IsNullOrEmpty(item.InnerData.simpleData))
        {
            disMax = System.Convert.ToSingle(item.InnerData.simpleData);
        }

        if (GameFlow.Instance.CurrentState == StateType.BossMode)
        {
            transform.GetChild(0).gameObject.SetActive(false);

            BoxCollider bc = gameObject.GetComponent<BoxCollider>();
            bc.size = new Vector3(bc.size.x, 0.54f, 0.58f);

            // The added body serves the trigger handling below; gravity is off, so only the
            // Translate in Update moves the missile.
            gameObject.AddComponent<Rigidbody>().useGravity = false;
            EffectAssetManager.CreateEffect("BOSS_huoqiu_2", transform, o => 
            {
                effectObj = o;
                // Keeps the fireball hidden until Update has played its sound.
                effectObj.SetActive(soundPlayed);
            });
            bossMode = true;
        }
    }

    void CheckForRealeye()
    {
        foreach (PetBehaviour pet in pb.FollowPets)
        {
            if (pet != null && pet.PType == GameCommon.PetType.Mount)
            {
                if (pet.isRealeyes && gameObject.GetComponentInChildren<Art_AlphaControl_ForAsia>())
                {
                    gameObject.GetComponentInChildren<Art_AlphaControl_ForAsia>().Begin();
                }
                break;
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {
		if(!cachedTransform)
		{
			return;
		}
        // Positive while the missile is ahead of the player along z; with disMax 5 it starts
        // moving once the gap falls under 5 and keeps moving as the gap shrinks or turns negative.
        float distance = this.transform.position.z - cachedTransform.position.z;
        if (distance < disMax)
        {
            if (bossMode && !soundPlayed)
            {
                AudioController.Instance.Play(GameCommon.SoundID.FireBall, false, 2);
                soundPlayed = true;
                // The fireball effect is created asynchronously; if it is not there yet, its
                // callback shows it.
                if (effectObj != null)
                    effectObj.SetActive(true);
            }
            transform.Translate(transform.forward * Time.deltaTime * speed, Space.World);
        }

        // The pet check runs only once, on the first Update.
        if (!checkedRealeye)
        {
            CheckForRealeye();
            checkedRealeye = true;
        }
	}

    void OnTriggerEnter(Collider collider)
    {
        if (!bossMode)
            return;
        if (collider.gameObject.name == "Cube" && collider.gameObject.layer == GlobalEnumDefine.LayerIdForDefault)
        {
            EffectAssetManager.CreateEffect("BOSS_daodan_dimian", transform.position, o => 
            {
                EffectAssetManager.DestroyEffect(o, 1f);
                // Recycling happens inside the effect callback, so the missile stays in place
                // until the impact effect exists.
                InteractAssetManager.Instance.RecycleItem(gameObject);
            });
            
        }
    }
}
