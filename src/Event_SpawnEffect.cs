/*
 * Spawns an effect through EffectAssetManager by its prefab's name, either at another object's
 * position or at this one's.
 */
using UnityEngine;

[AddComponentMenu("Cutscene/Events/Spawn Effect")]
[CutsceneEventOverrideName("Spawn Effect")]
public class Event_SpawnEffect : CutsceneEvent {

    [CutsceneEventExclude]
	void Start () {
	
	}

    public void SpawnEffect(GameObject obj, GameObject overridetarget, float time) {
        // Only obj.name is used for the lookup. Once the effect exists, the callback schedules its
        // removal after time seconds and removes the AssetLoader component from this object.
        EffectAssetManager.CreateEffect(obj.name, overridetarget.transform.position, (effect) => {
            EffectAssetManager.DestroyEffect(effect, time);
            Destroy(gameObject.GetComponent<AssetLoader>());
        });
    }

    public void SpawnEffect(GameObject obj,   float time) {
        EffectAssetManager.CreateEffect(obj.name, transform.position, (effect) => {
            EffectAssetManager.DestroyEffect(effect, time);
            Destroy(gameObject.GetComponent<AssetLoader>());
        });
    }
}
