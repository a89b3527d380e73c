using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays clips by name on the Animation of the model under this object (the runner in a run, the
/// role in the menu preview). Queued clips start one after the other, each when the one before has
/// stopped playing.
/// </summary>
public class PlayerAnimationController : MonoBehaviour
{
	class QueuedClip
	{
		public string name;
		public WrapMode mode;
		public int layer;
		public float speed;
	}

	Animation _animation;
	string current;
	Queue<QueuedClip> queue = new Queue<QueuedClip>();

	/// <summary>
	/// Looked up again after the model was swapped, since the old Animation is then destroyed.
	/// </summary>
	Animation anim
	{
		get
		{
			if (_animation == null)
			{
				_animation = GetComponentInChildren<Animation>();
			}
			return _animation;
		}
	}

	void Play(string name, WrapMode mode, int layer, float speed)
	{
		Animation a = anim;
		current = name;
		if (a == null || a[name] == null)
		{
			return;
		}
		a[name].wrapMode = mode;
		a[name].layer = layer;
		a[name].speed = speed;
		a.CrossFade(name);
	}

	public void PlayAnimation(string name, WrapMode mode)
	{
		queue.Clear();
		Play(name, mode, 0, 1f);
	}

	public void CrossFadeQueued(string name, WrapMode mode, int layer, float speed)
	{
		if (current == null)
		{
			Play(name, mode, layer, speed);
			return;
		}
		queue.Enqueue(new QueuedClip() { name = name, mode = mode, layer = layer, speed = speed });
	}

	public void StopAnimation()
	{
		queue.Clear();
		current = null;
		if (anim != null)
		{
			anim.Stop();
		}
	}

	void Update()
	{
		if (queue.Count == 0)
		{
			return;
		}
		Animation a = anim;
		if (a == null || current == null || a[current] == null || !a.IsPlaying(current))
		{
			QueuedClip next = queue.Dequeue();
			Play(next.name, next.mode, next.layer, next.speed);
		}
	}
}
