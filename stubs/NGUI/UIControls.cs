// Stand-in for NGUI 3's controls (UIEventListener, UIButton, UIImageButton, UIToggle, UIProgressBar/UISlider/UIScrollBar, UIInput, UIGrid, UIScrollView, drag helpers): plain values; clicks arrive as OnClick messages (see UICamera.Click).
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>
/// Hands the messages NGUI sends to an object on to delegates.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public object parameter;
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIButtonColor : UIWidgetContainer
{
	/// <summary>
	/// The object whose sprite shows the button's state (the button itself when not set).
	/// </summary>
	public GameObject tweenTarget;
}

public class UIButton : UIButtonColor
{
	/// <summary>
	/// The button whose onClick delegates are running.
	/// </summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField]
	string mNormalSprite;

	/// <summary>
	/// Setting it also shows it on the button's sprite.
	/// </summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			GameObject target = tweenTarget != null ? tweenTarget : gameObject;
			UISprite sprite = target.GetComponent<UISprite>();
			if (sprite == null) sprite = target.GetComponentInChildren<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	void OnClick()
	{
		if (!enabled) return;
		UIButton before = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = before;
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void OnHover(bool isOver)
	{
		UISprite sprite = target != null ? target : GetComponentInChildren<UISprite>();
		if (sprite != null) sprite.spriteName = isOver ? hoverSprite : normalSprite;
	}
}

public class UIToggle : UIWidgetContainer
{
	/// <summary>
	/// The toggle whose onChange delegates are running.
	/// </summary>
	public static UIToggle current;

	/// <summary>
	/// Toggles of the same group (not 0) are exclusive: checking one unchecks the others.
	/// </summary>
	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	/// <summary>
	/// Before Start it only sets startsActive; Start then applies it.
	/// </summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (mStarted) Set(value);
			else startsActive = value;
		}
	}

	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}

	void Start()
	{
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	void OnClick()
	{
		if (!enabled) return;
		// A checked toggle of a group stays checked until another one is chosen.
		if (group != 0 && value) return;
		value = !value;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle other in FindObjectsOfType<UIToggle>())
			{
				if (other != this && other.group == group) other.value = false;
			}
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

public class UIProgressBar : UIWidgetContainer
{
	/// <summary>
	/// The bar whose onChange delegates are running.
	/// </summary>
	public static UIProgressBar current;

	/// <summary>
	/// Above 1, the value snaps to that many evenly spaced steps.
	/// </summary>
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	protected float mValue = 1f;

	/// <summary>
	/// 0 to 1; a change runs the onChange delegates.
	/// </summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue) return;
			mValue = v;

			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIInput : UIWidgetContainer
{
	/// <summary>
	/// The input whose delegates are running.
	/// </summary>
	public static UIInput current;

	/// <summary>
	/// The input last clicked; Type writes into it.
	/// </summary>
	public static UIInput selection;

	/// <summary>
	/// Shows the value.
	/// </summary>
	public UILabel label;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	protected string mValue = "";

	/// <summary>
	/// A change is shown on the label and runs the onChange delegates.
	/// </summary>
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;

			UIInput before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	void OnClick()
	{
		selection = this;
	}

	/// <summary>
	/// Types text into the input last clicked (or the first active one): sets its value (cut to
	/// characterLimit) and submits it. False when no input is shown.
	/// </summary>
	public static bool Type(string text)
	{
		UIInput input = selection;
		if (input == null || !input.gameObject.activeInHierarchy)
		{
			input = null;
			foreach (UIInput one in FindObjectsOfType<UIInput>())
			{
				if (one.gameObject.activeInHierarchy)
				{
					input = one;
					break;
				}
			}
		}
		if (input == null) return false;
		selection = input;

		if (text == null) text = "";
		if (input.characterLimit > 0 && text.Length > input.characterLimit) text = text.Substring(0, input.characterLimit);
		input.value = text;

		UIInput before = current;
		current = input;
		EventDelegate.Execute(input.onSubmit);
		current = before;
		return true;
	}
}

/// <summary>
/// Lays its children out in cells, row by row (Horizontal) or column by column (Vertical).
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>
	/// Cells per row (or column); 0 puts all in one line.
	/// </summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// Orders the children by name.
	/// </summary>
	public bool sorted;
	public bool hideInactive = true;
	/// <summary>
	/// Set it to have the grid laid out at its next Update.
	/// </summary>
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// The children in layout order (inactive ones left out when hideInactive).
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int place = maxPerLine > 0 ? i % maxPerLine : i;
			int x = arrangement == Arrangement.Horizontal ? place : line;
			int y = arrangement == Arrangement.Horizontal ? line : place;
			Transform child = list[i];
			child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, child.localPosition.z);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Nothing scrolls here, so there is no offset to take back.
	/// </summary>
	public void ResetPosition()
	{
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UIDragDropItem : MonoBehaviour
{
}
