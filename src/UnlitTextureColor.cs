/*
 * Tints this object's material from grey to white while one of two required curve components runs.
 * Each Begin or Back call swaps in an unlit color-and-cutout shader. The curves' update events set
 * _MainColor to (v, v, v, 1), and their finish events restore the shader name recorded the first
 * time the material was read.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CurveChangeHalf))]
[RequireComponent(typeof(CurveChangeFull))]
public class UnlitTextureColor : MonoBehaviour {

    private const string KEY_MAIN_COLOR = "_MainColor";
    private const string KEY_SHADER_PATH = "UnlitTexture/Color&Cutout";

    private CurveChangeFull mFull;
    private CurveChangeHalf mHalf;
    private Material mMaterial;
    private string mMaterialName;
	// Use this for initialization
	private void Start () {
        InitCurveChangeFull();
        InitCurveChangeHalf();
        InitMaterial();
	}

    private void InitMaterial()
    {
        if (mMaterial == null || string.IsNullOrEmpty(mMaterialName))
        {
            // Reading renderer.material gives this renderer its own material instance, and the
            // shader name is recorded once so it can be restored later.
            mMaterial = gameObject.renderer.material;
            mMaterialName = mMaterial.shader.name;
        }
    }

    private void InitCurveChangeFull()
    {
        if (mFull == null)
        {
            mFull = GetComponent<CurveChangeFull>();
            // Both curves share the same handlers, and the null check makes sure each curve is
            // subscribed only once.
            mFull.mEventStart += OnStart;
            mFull.mEventUpdate += OnUpdate;
            mFull.mEventFinish += OnFinish;
        }
    }
    private void InitCurveChangeHalf()
    {
        if (mHalf == null)
        {
            mHalf = GetComponent<CurveChangeHalf>();
            mHalf.mEventStart += OnStart;
            mHalf.mEventUpdate += OnUpdate;
            mHalf.mEventFinish += OnFinish;
        }
    }

    void OnDestroy()
    {
        Clear();
    }

    private void Clear()
    {
        mFull.mEventStart -= OnStart;
        mFull.mEventUpdate -= OnUpdate;
        mFull.mEventFinish -= OnFinish;
    }

    public void BeginFull()
    {
        InitCurveChangeFull();
        InitMaterial();

        SwithShader(KEY_SHADER_PATH);
        mFull.Begin();
    }

    public void BeginHalf()
    {
        InitCurveChangeHalf();
        InitMaterial();

        SwithShader(KEY_SHADER_PATH);
        mHalf.Begin();
    }

    /// <summary>
    /// Unlike the other entry points, this one does not initialize, so Start or an earlier Begin
    /// call must already have run.
    /// </summary>
    public void BackHalf()
    {
        SwithShader(KEY_SHADER_PATH);
        mHalf.Back();
    }

    public void BackHalfFromWhiteColor()
    {
        InitCurveChangeHalf();
        InitMaterial();

        SwithShader(KEY_SHADER_PATH);
        // Setting the color to 1 first makes the object fully white before the half curve runs
        // backwards.
        OnUpdate(1);
        mHalf.BackFromWhite();
    }

    private void OnStart(float value)
    {
    }

    private void OnUpdate(float value)
    {
        float v = value;
        // The curve value is used for every RGB channel with alpha fixed at 1; for example, 0.5
        // gives mid grey.
        mMaterial.SetColor(KEY_MAIN_COLOR, new Color(v, v, v, 1));
    }

    private void OnFinish(float value)
    {
        // The original shader is looked up again by the name saved in InitMaterial.
        SwithShader(mMaterialName);
    }

    private void TestFull()
    {
        BeginFull();
    }

    private IEnumerator TestHalf()
    {
        BeginHalf();
        yield return new WaitForSeconds(5.0f);
    }

    private void SwithShader(string shader)
    {
        gameObject.renderer.material.shader = Shader.Find(shader);
    }
}
