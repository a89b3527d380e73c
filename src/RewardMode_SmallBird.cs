/*
 * Gives a spawned reward bird hit points based on its name and reacts to hits. Each shot or shield
 * hit plays a burst effect and removes one point. At zero, a shot turns the bird into a drifting
 * bubble that can be popped by tapping, while a shield destroys it. Any trigger contact also
 * schedules the bird's destruction 4.5 s later.
 */
using UnityEngine;
using System.Collections;

public class RewardMode_SmallBird : MonoBehaviour 
{
	private int BirdBlood;
	void Start () 
	{
		// Any other name leaves BirdBlood at 0, so the first hit already reaches zero.
		if(transform.name == "SmallBird")
		{
			BirdBlood = 1;
		}
		else if(transform.name == "MiddleBird")
		{
			BirdBlood = 2;
		}
		else if(transform.name == "BigBird")
		{
			BirdBlood = 3;
		}
	}
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "paopao_gongji(Clone)" )
		{
			Debuger.Log("Duang,Duang");
			EffectAssetManager.CreateEffect("paopao_baozha", transform.localPosition, 
				(GameObject o) =>
				{
					EffectAssetManager.DestroyEffect(o, 1.0f);
				});
			
			BirdBlood--;
			if(BirdBlood <= 0)
			{
				// The SphereCollider check makes the bubble conversion happen only once. Later
				// shots still play the burst and lower BirdBlood.
				if(gameObject.GetComponent<SphereCollider>() == null)
				{
					transform.name = "paopao_guai(Clone)";
					EffectAssetManager.CreateEffect("paopao_guai", transform, null);
					Destroy(gameObject.GetComponent<BoxCollider>());
					gameObject.AddComponent<SphereCollider>().radius = 0.5f;
					gameObject.GetComponent<SphereCollider>().isTrigger = true;
					// The bubble drifts over 4 s to height 2001 and 8 units further along z.
					TweenPosition.Begin(gameObject, 4.0f, new Vector3(0, 2001.0f, transform.position.z + 8.0f));
					Destroy(other.gameObject);
				}
			}
		}
		else if(other.name == "item_04_hudun(Clone)")
		{
			EffectAssetManager.CreateEffect("paopao_baozha", transform.localPosition, 
				(GameObject o) =>
				{
					EffectAssetManager.DestroyEffect(o, 1.0f);
				});
			
			BirdBlood--;
			if(BirdBlood <= 0)
			{
				// Destroy takes effect at the end of the frame, so the lines below still run on
				// this object.
				Destroy(gameObject);
				EffectAssetManager.CreateEffect("paopao_guai", transform, null);
				transform.name = "paopao_guai(Clone)";
				Destroy(other.gameObject);
			}
		}
		else if(other.name == "role_01_grace")
		{
		}
		
		Destroy(gameObject, 4.5f);
	}
	
	private IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(2.0f);
		RewardMode_Shot.Instance.ShotReady();
	}
}
