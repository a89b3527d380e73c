/*
 * Represents one placed scene object that the player can touch. Assigning InnerData positions the
 * object from its data, spawns the configured model and builds a trigger collider from the model's
 * bounds. ChangeItemType rebuilds the object by stripping it and assigning fresh data. Trigger and
 * collision events record which face was hit via CalcSide, then message the other object, but only
 * when the item has no data or a touch mode. FallToEarth and the editor gizmo help with placement.
 */
using System;
using UnityEngine;
using GameCommon;

public class ScenceInteractItem : MonoBehaviour
{
	public enum TouchSide
	{
		None,
		Up,
		Down,
		Forward,
		Back,
		Right,
		Left,
	}


	public TouchSide touchSide;
	public System.Action DoLoad = null;
	[HideInInspector]
	[SerializeField]
	private InteractItem _data = new InteractItem();

	public InteractItem InnerData
	{
		get { return _data; }
		set
		{
			_data = value;

			if (transform == null)
			{ return; }

			transform.position = worldPos;
			transform.localRotation = Quaternion.Euler(Helper.ToUnityVector3(_data.rotation));
			transform.localScale = Helper.ToUnityVector3(_data.scale);

			InteractConfig objCfg = ScenceInteractObjectManager.Instance.GetObjectConfig(_data.type);
			// resId stays empty when no config exists for the type or when modelId is past the end
			// of its resource list. That path still calls SetCollider with noModel, so a collider
			// is built from empty bounds.
			string resId = objCfg != null ? (_data.modelId < objCfg.resList.Count ? objCfg.resList[_data.modelId] : string.Empty) : string.Empty;
			if (!string.IsNullOrEmpty(resId) && _data.type != InteractItemType.None)
			{
				modelObj = InteractAssetManager.Instance.CreateItem(resId, worldPos);
				if (modelObj != null)
				{
					AssetLoader.AttachObject_Obj(modelObj.gameObject, gameObject, false);

					SetCollider(modelObj);
				}
			}
			else
			{
				SetCollider(null, true);
			}
		}
	}

	public GameObject modelObj;
	public int id = 0;
	/// <summary>
	/// The local size of the box collider, set by SetCollider and read by CalcSide to size the face
	/// angles; sphere colliders leave it unchanged.
	/// </summary>
	public Vector3 colliderSize = Vector3.one;
	public Vector3 worldPos = Vector3.zero;

	/// <summary>
	/// 计算从哪个方向碰撞此对象的
	/// </summary>
	/// <param name="other"></param>
	private void CalcSide(Transform other)
	{
		// The other object's point, raised by 0.3, is turned into a unit direction in this item's
		// local space.
		Vector3 localV = (transform.InverseTransformPoint(other.position + Vector3.up * 0.3f)).normalized;

		// Each threshold is the cosine of the angle at which the box's edge lies. For a size with
		// y 1 and z 3, upDown is cos(atan 3), about 0.32, and forwardBack is cos(atan 1/3), about
		// 0.95, so a flat long box counts most hits as top or bottom.
		float upDown = Mathf.Cos(Mathf.Atan(colliderSize.z / colliderSize.y));
		// For small monsters and random or activity blocks, the threshold drops by 0.08, widening
		// the Up and Down cones.
		upDown = (InnerData.type == InteractItemType.SmallMonster || InnerData.type == InteractItemType.RandomBlock || InnerData.type == InteractItemType.ActivityBlock) && upDown > 0.08f ? upDown - 0.08f : upDown;
		float forwardBack = Mathf.Cos(Mathf.Atan(colliderSize.y / colliderSize.z));
		float rightLeft = Mathf.Cos(Mathf.Atan(colliderSize.y / colliderSize.x));
		// The tests run in this order and the first match wins; if none match, touchSide keeps its
		// previous value.
		if (Vector3.Dot(localV, Vector3.up) > upDown)
		{
			touchSide = TouchSide.Up;
		}
		else if (Vector3.Dot(localV, Vector3.down) > upDown)
		{
			touchSide = TouchSide.Down;
		}
		else if (Vector3.Dot(localV, Vector3.forward) > forwardBack)
		{
			touchSide = TouchSide.Forward;
		}
		else if (Vector3.Dot(localV, Vector3.back) > forwardBack)
		{
			touchSide = TouchSide.Back;
		}
		else if (Vector3.Dot(localV, Vector3.right) > rightLeft)
		{
			touchSide = TouchSide.Right;
		}
		else if (Vector3.Dot(localV, Vector3.left) > rightLeft)
		{
			touchSide = TouchSide.Left;
		}
	}

	public void ChangeItemType(InteractItemType itemType, int modelId = -1)
	{
		//delete all children of modle prefab
		for (int i = 0; i < transform.childCount; i++)
		{
			InteractAssetManager.Instance.RecycleItem(transform.GetChild(i).gameObject);
		}
		//delete all components
		Component[] comps = this.gameObject.GetComponents<Component>();
		for (int i = 0; i < comps.Length; i++)
		{
			if (comps[i].GetType() != typeof(ScenceInteractItem) && comps[i].GetType() != typeof(Transform))
			{
				// DestroyImmediate removes the old colliders and scripts before the setter below
				// adds new ones in the same frame.
				GameObject.DestroyImmediate(comps[i]);
			}
		}
		//create new type data
		InteractItem itemCfg = new InteractItem();
		itemCfg.type = itemType;
		// A modelId of -1 keeps the current model index. The collider parameter is added so
		// SetCollider builds a collider for the new type.
		itemCfg.modelId = modelId == -1 ? this.InnerData.modelId : modelId;
		itemCfg.displayName = "金币";
		itemCfg.position = this.InnerData.position;
		itemCfg.rotation = this.InnerData.rotation;
		itemCfg.scale = this.InnerData.scale;
		itemCfg.AddParam<IIParam_Collider>();
		this.InnerData = itemCfg;
	}

	public void SetCollider(GameObject go, bool noModel = false)
	{
		if (go == null && !noModel)
		{
			return;
		}

		IIParam_Collider _colliderData = _data.GetParam<IIParam_Collider>();
		if (_colliderData == null)
		{
			return;
		}

		// 生成碰撞体
		Bounds groundBounds = go ? Helper.GetBounds(go) : new Bounds();
		// A collider type of Default is treated as Box.
		IIParam_Collider.ColliderType colliderType = _colliderData.colliderType == IIParam_Collider.ColliderType.Default ? IIParam_Collider.ColliderType.Box : _colliderData.colliderType;
		if (colliderType == IIParam_Collider.ColliderType.Mesh)
		{
			MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
			meshCollider.isTrigger = true;
		}
		else
		{
			Vector3 center = groundBounds.center;
			// World bounds are divided by lossyScale so that the collider, which the transform
			// scales, matches the model. For example, bounds of 2 by 1 by 4 under a scale of 2
			// give 1 by 0.5 by 2.
			Vector3 colliderSize = new Vector3(groundBounds.size.x / transform.lossyScale.x, groundBounds.size.y / transform.lossyScale.y, groundBounds.size.z / transform.lossyScale.z);

			// bounds世界坐标转本地坐标
			center = transform.InverseTransformPoint(center);
			if (colliderType == IIParam_Collider.ColliderType.Box)
			{
				BoxCollider boxColli = gameObject.AddComponent<BoxCollider>();
				if (_colliderData.customSize)
				{
					boxColli.center = Helper.ToUnityVector3(_colliderData.center);
					boxColli.size = Helper.ToUnityVector3(_colliderData.size);
					this.colliderSize = boxColli.size;
				}
				else
				{
					boxColli.center = center;
					boxColli.size = colliderSize;

					//超薄，则用默认大小
					if (boxColli.size.x < 0.01f)
					{
						boxColli.size = new Vector3(0.5f, boxColli.size.y, boxColli.size.z);
					}
					this.colliderSize = colliderSize;
				}
				boxColli.isTrigger = true;
			}
			else if (colliderType == IIParam_Collider.ColliderType.Sphere)
			{
				SphereCollider sphereColli = gameObject.AddComponent<SphereCollider>();
				if (_colliderData.customSize)
				{
					sphereColli.center = Helper.ToUnityVector3(_colliderData.center);
					sphereColli.radius = (_colliderData.radius);
				}
				else
				{
					sphereColli.center = center;
					// Without custom values, the radius is half the box diagonal, so the sphere
					// encloses the whole bounds.
					sphereColli.radius = colliderSize.magnitude / 2;
				}
				sphereColli.isTrigger = true;
			}
		}
		NGUITools.SetLayer(this.gameObject, GlobalEnumDefine.LayerIdForScenceInteract);
	}

	public void InteractWith(GameObject go)
	{
		if (go != null)
		{
			go.SendMessage("OnMeetScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Contact is handled when there is no data or the mode includes touch; other modes ignore
		// it.
		if (InnerData == null || InnerData.mode == InteractItem.InteractModel.Touch
			|| InnerData.mode == InteractItem.InteractModel.TouchAndTap)
		{
			CalcSide(other.transform);
			other.SendMessage("OnMeetScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (InnerData == null || InnerData.mode == InteractItem.InteractModel.Touch
			|| InnerData.mode == InteractItem.InteractModel.TouchAndTap)
		{
			other.SendMessage("OnFarawayScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionEnter(Collision other)
	{
		if (InnerData == null || InnerData.mode == InteractItem.InteractModel.Touch
			|| InnerData.mode == InteractItem.InteractModel.TouchAndTap)
		{
			CalcSide(other.transform);
			other.gameObject.SendMessage("OnMeetScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnCollisionExit(Collision other)
	{
	}

	// 尝试将自已的位置对准地面
	// 返回true表示地面有效，false表示无地面
	// pos表示原位置，改变后将改变pos的Y值
	public bool FallToEarth(ref Vector3 pos)
	{
		RaycastHit hit;
		if (Physics.Raycast(pos + Vector3.up * 3, -Vector3.up, out hit, 50))
		{
			// When the ray hits this item itself, a second ray from that point finds the surface
			// underneath, so the item does not settle on its own collider.
			if (hit.transform == this.transform)
			{
				if (Physics.Raycast(hit.point, -Vector3.up, out hit, 50))
				{
					pos = hit.point;
					return true;
				}
				return false;
			}
			else
			{
				pos = hit.point;
				return true;
			}
		}

		return false;
	}

	void OnDrawGizmosSelected()
	{
		if (Application.isEditor)
		{
			IIParam_Move _moveData = _data.GetParam<IIParam_Move>();
			// A path needs at least two points to draw.
			if (_moveData != null && _moveData.points.Count > 1)
			{
				iTween.DrawPath(Helper.ToWorldPoints(transform, Helper.ToUnityVector3List(_moveData.points)).ToArray(), Color.black);
			}
		}
	}
}
