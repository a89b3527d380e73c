/*
 * Runs a bubble-shooting reward mode. ShotReady starts repeated shots from Shotpos, bird spawns
 * every 3 s after a 1 s delay, and camera effects. Update pops tapped bubbles by raycasting from
 * the 3D camera. ShotEnd cancels both repeats, hides the effects and clears the camera so taps
 * stop popping. Instance points at the most recently awakened component.
 */
using UnityEngine;


public class RewardMode_Shot : MonoBehaviour 
{
	public static RewardMode_Shot Instance = null;
	public Transform Shotpos;
	GameObject Bullet = null;
	bool IsReward = false;
	

	GameObject Camera3D;
	
	public float ShotSpeed = 1f;
	
	private string[] BirdName = new string[3]{"monster_08_feiniao","monster_08_feiniao","monster_08_feiniao"};
	
	private GameObject CamerEffect;
	private GameObject CamerEffectTwo;
	
	void Awake()
	{
		Instance = this;
		SaveDataManager.CollectPetchip = 100;
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if(IsReward && Input.touchCount >= 1)
		{
			// With two or more touches, a second touch that just began is handled first. The first
			// touch is checked only when the second did not just begin.
			if(Input.touchCount >= 2 && Input.GetTouch(1).phase == TouchPhase.Began)
			{
				PopBubbleAt(Input.GetTouch(1).position);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				PopBubbleAt(Input.GetTouch(0).position);
			}
		}
	}
	
	void PopBubbleAt(Vector2 touchPos)
	{
		if(Camera3D != null)
		{
			Debuger.Log("点击？");
			Ray ray = Camera3D.camera.ScreenPointToRay(touchPos);
			Debuger.Log(Camera3D.camera.name);
			RaycastHit hit;
			hit = new RaycastHit();
			if(Physics.Raycast(ray, out hit))
			{
				// Only objects renamed to paopao_guai(Clone) count as bubbles.
				// RewardMode_SmallBird gives birds this name when a shot takes their last hit
				// point.
				if(hit.collider.name == "paopao_guai(Clone)")
				{
					Destroy(hit.collider.gameObject);
				}
			}
		}
	}
	
	
	
	public void ShotStart()
	{
		// ShotSpeed is the repeat interval in seconds, read once when the repeat starts.
		InvokeRepeating("Shot", 0.0f, ShotSpeed);
	}
	
	public void ShotReady()
	{
		ShotStart();
		this.IsReward = true;
		Camera3D = GameObject.Find("Main3DCamera(Clone)");
		
		if(CamerEffect == null)
		{
			// Both effects are created only on the first call and reactivated on later ones. They
			// are parented to the 3D camera, which is found by name just above.
			EffectAssetManager.CreateEffect("paopao_suduxian", Camera3D.transform, 
				(GameObject o) =>
				{
					CamerEffect = o;
					CamerEffect.transform.localEulerAngles = new Vector3(0, 180,0);
				});
			EffectAssetManager.CreateEffect("paopao_xingxing", Camera3D.transform, 
				(GameObject o) =>
				{
					CamerEffectTwo = o;
					CamerEffectTwo.transform.localEulerAngles = new Vector3(0, 90,0);
				});
		}
		else
		{
			CamerEffect.active = true;
			CamerEffectTwo.active = true;
		}
		
		InvokeRepeating("InsBird", 1.0f, 3.0f);
	}
	
	void Shot()
	{
		// ShotSpeed also picks the kind of shot. Exactly 1 fires an EffectAssetManager effect with
		// force 500 on layer 9, then detaches it. Exactly 0.6 instantiates the prefab under
		// Shotpos with force 200. Any other value fires nothing.
		if(ShotSpeed == 1)
		{
			EffectAssetManager.CreateEffect("paopao_gongji", Shotpos, 
				(GameObject o) =>
				{
					Bullet = o;
				});
			
			Bullet.transform.localPosition = new Vector3(0,0,0);
			Bullet.layer = 9;
			Bullet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			Bullet.rigidbody.AddForce(Vector3.forward * 500.0f);
			Bullet.transform.parent = null;
			
			
			DestoryBullet();
		}
		else if(ShotSpeed == 0.6f)
		{
			Bullet = NGUITools.AddChild(Shotpos.gameObject, AssetLoader.Instance.LoadAsset("paopao_gongji", "Prefabs/Effects/") as GameObject);
			Bullet.transform.localPosition = new Vector3(0,0,0);
			Bullet.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			Bullet.rigidbody.AddForce(Vector3.forward * 200.0f);
			DestoryBullet();
		}
	}
	
	public void ShotEnd()
	{
		CancelInvoke("Shot");
		CancelInvoke("InsBird");
		if(CamerEffect != null)
		{
			CamerEffect.active = false;
		}
		if(CamerEffectTwo != null)
		{
			CamerEffectTwo.active = false;
		}
		// With Camera3D cleared PopBubbleAt does nothing, even though IsReward stays true.
		Camera3D = null;
	}
	
	void DestoryBullet()
	{
		if(Bullet != null)
		{
			// Each shot is destroyed 1.3 s after firing, whether or not it hits anything.
			Destroy(Bullet, 1.3f);
		}
	}
	
	void InsBird()
	{
		// Integer Random.Range excludes the upper bound, so each call spawns 1 or 2 birds, each
		// using index 0 to 2 into BirdName.
		int Nums = Random.Range(1,3);
		for(int i = 0; i < Nums; i++)
		{
			int j = Random.Range(0,3);
			// Birds spawn at x 0, at a random height from 2000.2 to 2002.5, and 6 units beyond the
			// z of Shotpos's great-grandparent. Each one is destroyed after 4 s.
			GameObject bird = Instantiate(AssetLoader.Instance.LoadAsset(BirdName[j], "Prefabs/Items/")
				, new Vector3(0, Random.Range(2000.2f, 2002.5f), this.Shotpos.parent.parent.parent.localPosition.z + 6.0f), Quaternion.identity) as GameObject;
			bird.AddComponent<RewardMode_SmallBird>();
			// The trigger box lets a shot reach RewardMode_SmallBird.OnTriggerEnter.
			bird.AddComponent<BoxCollider>().isTrigger = true;
			bird.GetComponent<BoxCollider>().size = new Vector3(0.48f,0.57f,0.5f);
			bird.transform.localEulerAngles = new Vector3(0,-180,0);
			Destroy(bird, 4.0f);
		}
		
	}
}
