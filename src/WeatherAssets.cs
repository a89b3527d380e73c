/*
 * Applies a named weather preset to the scene. PreloadAsset stores the loaded asset in a static
 * field; LoadFile does nothing until that has happened, and afterwards looks up the preset by name
 * and applies its skybox, fog settings, background audio, water colours, camera-attached effect
 * and day/night behaviour in that order. An unknown name matches nothing and changes nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCommon;
using UnityEngine;

public class WeatherAssets : MonoBehaviour
{
	private static WeatherAssets wa;
	/// <summary>
	/// The effect created by the last weather that had one; kept across calls so the next effect
	/// can replace it.
	/// </summary>
	public static GameObject effectInstance = null;
	public List<WeatherItem> weathers = new List<WeatherItem>();

	[Serializable]
	public class WeatherItem
	{
		public  string                        weatherName                = string.Empty;        
		public  bool                          dayAndNightSwith           = false;                          
		public bool                           fog                        = true;                                  
		public Color                          fogColor                   = new Color32(141, 203, 223, 255);     
		public FogMode                        fogMode                    = FogMode.Linear;               
		/// <summary>
		/// Unity uses fogDensity for the exponential fog modes and the start and end distances for
		/// linear fog.
		/// </summary>
		public float                          fogDensity                 = 0.01f;                                 
		public float                          fogStartDistance           = 10;                                    
		public float                          fogEndDistance             = 200;                                   
		public Material                       skyMaterial                = null;         
		public Color                          waterColor                 = new Color32(24, 163, 197, 255);      
		public Color                          waveColor                  = new Color32(212, 246, 255, 255);     
		public AudioClip                      audioClip                  = null;
		public GameObject					  effectObj					 = null;
	}
	
    public void EnterWeather(string name)
    {
        // Names are compared exactly; with duplicate names the first preset in the list wins.
        WeatherItem weather = weathers.Find((WeatherAssets.WeatherItem f) => f.weatherName == name);
        EnterWeather(weather);
    }
	
    private void EnterWeather(WeatherItem weather)
    {
        if(weather == null)
            return;

        if (RuntimeGlobalValue.FollowCameraObj != null && weather.skyMaterial != null)
        {
            RuntimeGlobalValue.FollowCameraObj.GetComponent<Skybox>().material = weather.skyMaterial;
        }
		
        // Every fog value is copied even when fog is false.
        RenderSettings.fog = weather.fog;
        RenderSettings.fogColor = weather.fogColor;
        RenderSettings.fogMode = weather.fogMode;
        RenderSettings.fogDensity = weather.fogDensity;
        RenderSettings.fogStartDistance = weather.fogStartDistance;
        RenderSettings.fogEndDistance = weather.fogEndDistance;

        // Without a clip nothing is sent to the audio controller.
        if (weather.audioClip)
        {
            AudioController.Instance.PlayBackground(weather.audioClip);
        }
		
        UltimateToonWater[] waters = FindObjectsOfType<UltimateToonWater>();
        foreach (UltimateToonWater water in waters)
        {
            water.waterColor = weather.waterColor;
            water.waveColor = weather.waveColor;
        }

        // Both an effect prefab and a follow camera are needed; otherwise the previous effect
        // instance stays in place. The new one is parented to the camera at zero local offset and
        // rotation so it moves with the view.
        if (weather.effectObj && RuntimeGlobalValue.FollowCameraObj)
		{
			Destroy(effectInstance);
			effectInstance = Instantiate(weather.effectObj) as GameObject;
			effectInstance.transform.parent = RuntimeGlobalValue.FollowCameraObj.transform;
			effectInstance.transform.localPosition = Vector3.zero;
			effectInstance.transform.localRotation = Quaternion.identity;
		}
		
        // The control component is added only once per player object, so re-entering a switching
        // weather does not restart it.
        if (weather.dayAndNightSwith)
        {
            PlayerBehaviour player = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
            if (player.gameObject.GetComponent<DayAndNightControl>() == null)
            {
                DayAndNightControl dayAndNightControl = player.gameObject.AddComponent<DayAndNightControl>();
                dayAndNightControl.Begin(null, 3f);
            }
        }
        else
        {
			// Names are matched by case-sensitive substring against the enum names "Day" then
			// "Night"; a name containing both is treated as day, and one containing neither leaves
			// DayAndNight objects untouched.
			if (weather.weatherName.Contains(LevelData.WeatherType.Day.ToString()))
            {
                DayAndNight[] dayAndNights = FindObjectsOfType<DayAndNight>();
				foreach (DayAndNight dayAndNight in dayAndNights)
                {
                    dayAndNight.ToDayOrNight(true);
                }
            }
            else if (weather.weatherName.Contains(LevelData.WeatherType.Night.ToString()))
            {
                DayAndNight[] dayAndNights = FindObjectsOfType<DayAndNight>();
                foreach (DayAndNight dayAndNight in dayAndNights)
                {
                    dayAndNight.ToDayOrNight(false);
                }
            }
        }
    }

	public static void LoadFile(string name)
	{
        if (wa)
            wa.EnterWeather(name);
	}

	public static IEnumerator PreloadAsset()
	{
		yield return AssetLoader.Instance.StartCoroutine(AssetLoader.Instance.LoadCachedAsset(
            "/Config/WeatherAssets",
			delegate(UnityEngine.Object o) {
				wa = o as WeatherAssets;		
			})); 
	}
}
