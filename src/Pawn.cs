using System;
using UnityEngine;

/// <summary>
/// Moves the runner along the track with its CharacterController: forward along movingDir turned by
/// pawnPitch (yaw) at moveSpeed, up and down by fallSpeed under gravity. Every frame the change of
/// position, turned back into the runner's own heading, is reported through OnMoveDelta, so z is the
/// forward progress however the runner was moved.
/// </summary>
public class Pawn : MonoBehaviour {

	/// <summary>
	/// Speed used by MoveDefault and restored by Reset.
	/// </summary>
	public float baseSpeed = 3.5f;
	public float defaultSpeed = 3.5f;
	public float moveSpeed = 0;
	/// <summary>
	/// Vertical speed, up is positive; a jump sets it and gravity takes it down.
	/// </summary>
	public float fallSpeed = 0;
	public float gravity = 9.8f;
	public bool useGravity = true;
	public bool enablePawnMove = true;
	public bool enablePawnRotation = true;
	public Vector3 movingDir = Vector3.forward;
	/// <summary>
	/// Turning speed in degrees per second for a smooth SetRotation.
	/// </summary>
	public float turnSpeed = 720f;
	/// <summary>
	/// A position change larger than this in one frame is a placement, not movement, and is not
	/// reported.
	/// </summary>
	public float maxStep = 5f;

	public int shadowDepth = 0;
	public bool shadowEnabled = true;

	CharacterController _controller;
	float _pawnPitch = 0;
	float currentYaw = 0;
	bool frozen = false;
	bool turning = false;
	Vector3 lastPosition;
	Action<Vector3> onMoveDelta;

	/// <summary>
	/// Setting it starts counting from where the runner is now, so the placement before it does not
	/// count.
	/// </summary>
	public Action<Vector3> OnMoveDelta
	{
		get { return onMoveDelta; }
		set
		{
			onMoveDelta = value;
			lastPosition = transform.position;
		}
	}

	public CharacterController controller
	{
		get { return _controller; }
	}

	public float pawnPitch
	{
		get { return _pawnPitch; }
	}

	public bool isGrounded
	{
		get { return _controller != null && _controller.isGrounded; }
	}

	void Awake()
	{
		_controller = GetComponent<CharacterController>();
		if (_controller == null)
		{
			// The runner stands on its feet: the capsule goes from the position upwards.
			_controller = gameObject.AddComponent<CharacterController>();
			_controller.height = 0.8f;
			_controller.radius = 0.2f;
			_controller.center = Vector3.up * 0.4f;
		}
		lastPosition = transform.position;
	}

	void Update()
	{
		if (frozen || !enablePawnMove)
		{
			return;
		}
		float dt = Time.deltaTime;
		if (dt <= 0)
		{
			return;
		}

		if (turning && enablePawnRotation)
		{
			currentYaw = Mathf.MoveTowardsAngle(currentYaw, _pawnPitch, turnSpeed * dt);
			transform.rotation = Quaternion.Euler(0, currentYaw, 0);
		}

		if (useGravity)
		{
			fallSpeed -= gravity * dt;
		}
		Vector3 motion = Quaternion.Euler(0, _pawnPitch, 0) * movingDir * moveSpeed * dt;
		motion.y += fallSpeed * dt;
		_controller.Move(motion);

		// On the ground the fall speed stays a small push down, so the next move finds the ground
		// again.
		if (_controller.isGrounded && fallSpeed < -0.5f)
		{
			fallSpeed = -0.5f;
		}
	}

	void LateUpdate()
	{
		Vector3 delta = transform.position - lastPosition;
		lastPosition = transform.position;
		if (onMoveDelta != null && delta != Vector3.zero && delta.sqrMagnitude < maxStep * maxStep)
		{
			onMoveDelta(Quaternion.Inverse(Quaternion.Euler(0, _pawnPitch, 0)) * delta);
		}
	}

	/// <summary>
	/// Back to the start of a run: base speed, standing still, normal gravity, heading +z.
	/// </summary>
	public void Reset()
	{
		defaultSpeed = baseSpeed;
		moveSpeed = 0;
		fallSpeed = 0;
		gravity = 9.8f;
		useGravity = true;
		enablePawnMove = true;
		enablePawnRotation = true;
		movingDir = Vector3.forward;
		_pawnPitch = 0;
		currentYaw = 0;
		turning = false;
		frozen = false;
		lastPosition = transform.position;
	}

	/// <summary>
	/// Goes on at the current speed.
	/// </summary>
	public void Move()
	{
		frozen = false;
	}

	public void Move(float speed)
	{
		moveSpeed = speed;
		frozen = false;
	}

	/// <summary>
	/// Runs at the default speed. A positive speed becomes the new default first (speed-up items);
	/// -1 keeps it.
	/// </summary>
	public void MoveDefault(float speed = -1f)
	{
		if (speed > 0)
		{
			defaultSpeed = speed;
		}
		moveSpeed = defaultSpeed;
		frozen = false;
	}

	public void Jump(float speed, float jumpGravity)
	{
		fallSpeed = speed;
		gravity = jumpGravity;
		frozen = false;
	}

	public void Fall(float speed)
	{
		fallSpeed = -speed;
		frozen = false;
	}

	public void Stop()
	{
		moveSpeed = 0;
	}

	/// <summary>
	/// Holds the runner in place, no moving and no falling, until it is told to move again.
	/// </summary>
	public void Freeze()
	{
		fallSpeed = 0;
		frozen = true;
	}

	public void SetRotation(float pitch, bool smooth = true)
	{
		_pawnPitch = pitch;
		if (smooth)
		{
			turning = true;
		}
		else
		{
			turning = false;
			currentYaw = pitch;
			transform.rotation = Quaternion.Euler(0, pitch, 0);
		}
	}

	/// <summary>
	/// The shadow is not drawn here; the values are kept.
	/// </summary>
	public void ShadowDepth(int depth)
	{
		shadowDepth = depth;
	}

	public void EnableShadow(bool enable)
	{
		shadowEnabled = enable;
	}
}
