/*
 * Lowers the rim strength on the shown model and restores it later. The first LateUpdate after
 * Start or OnEnable that finds a child sets _RimStrength to 0.1 on each active renderer under the
 * first child that uses SHADER_NAME. It saves the first original value it reads, and OnDisable and
 * OnDestroy write that value back and clear it.
 */
using UnityEngine;

public class UI_Balance_ShaderChange : MonoBehaviour {


	private const string SHADER_NAME = "Custom/Character/Doubble_Ill_Rim_Specular";
	private const string SHADER_KEY_RimStrength = "_RimStrength";

	private bool mIsUpdate;
	/// <summary>
	/// -1 means no value is saved, so reset restores nothing until SetShader has captured one.
	/// </summary>
	private float mShader_RimSize = -1;


	private void Start() {
		mIsUpdate = true;
	}

	private void OnEnable() {
		mIsUpdate = true;
	}

	private void LateUpdate() {
		if (mIsUpdate && transform.childCount>0) {
			SetShader(0.1f);
			mIsUpdate = false;
		}
	}

	private void OnDisable() {
		reset();
	}
	private void OnDestroy() {
		reset();
	}

	private void reset() {
		if (mShader_RimSize > -1) {
			SetShader(mShader_RimSize);
		}
		mShader_RimSize = -1;
		mIsUpdate = false;
	}


	private void SetShader(float value) {
		
		if (transform.childCount>0) {
			Transform rt = transform.GetChild(0);
			for (int i=0, length=rt.childCount; i<length; i++) {
				Transform item = rt.GetChild(i);
				if (item.gameObject.activeSelf || item.gameObject.activeInHierarchy) {
					if (item.renderer != null && item.renderer.material != null && item.renderer.material.shader != null && item.renderer.material.shader.name.Equals(SHADER_NAME)) {
						// Only the first matching renderer's original value is kept, and reset
						// writes it back to every matching renderer.
						if (mShader_RimSize <= -1) {
							mShader_RimSize = item.renderer.material.GetFloat(SHADER_KEY_RimStrength);
						}
						item.renderer.material.SetFloat(SHADER_KEY_RimStrength, value);
					}
				}
			}
		}

	}
}
