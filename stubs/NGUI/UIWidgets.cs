// Stand-in for NGUI 3's widgets (UIRect, UIWidget, UISprite, UITexture, UILabel, UIPanel, UIRoot, UIAtlas, UISpriteAnimation): they hold their values, nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = Mathf.Clamp01(value); }
	}

	public virtual Texture mainTexture
	{
		get { return null; }
		set { }
	}

	/// <summary>
	/// No image sizes are known here, so the widget keeps its size.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
	[SerializeField]
	Texture mTexture;

	public override Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : UIRect
{
	public int depth;

	[SerializeField]
	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

/// <summary>
/// Marks the top object of the interface (ScreenDump looks for it).
/// </summary>
public class UIRoot : MonoBehaviour
{
}

/// <summary>
/// A sprite atlas; only passed around by reference here.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>
/// Holds its settings; the frames are not cycled (no atlas contents are known).
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public bool loop = true;
}
