/*
 * Plays an audio clip on this object, optionally stopping it after a set time, and lets its volume
 * change while it plays.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Cutscene/Events/Play Sound")]
[CutsceneEventOverrideName("Play Sound")]
public class Event_PlaySound : CutsceneEvent {
    AudioSource AS;
    float durtion;
    [CutsceneEventExclude]
	void Start () {
        // Reuses an existing AudioSource or adds one; an AudioListener is added only when the
        // scene has none, so the sound can be heard.
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            AS = gameObject.AddComponent<AudioSource>();
        }
        else
        {
            AS = gameObject.GetComponent<AudioSource>();
        }

        if (FindObjectOfType<AudioListener>() == null)
        {
            gameObject.AddComponent<AudioListener>();
        }
	}
	
    public void PlaySound(AudioClip audio, bool loop, float durtion) {
        if (AS) {
            this.durtion = durtion;
            // Each call resets volume to 1, so a lower level from SetSound lasts only until the
            // next clip.
            AS.volume = 1;
            AS.clip = audio;
            AS.loop = loop;
            AS.Play();
            // A stop still waiting from an earlier call would cut this clip short.
            StopCoroutine("WaitForStop");
            // Zero means no timed stop: the clip plays to its end, or forever when loop is set.
            // The coroutine is started by name so that the stop by name above can find it.
            if (durtion !=0)
            StartCoroutine("WaitForStop");
        }
    }

    public void SetSound(float value) {

        if (AS) {
            // A stopped source keeps its volume unchanged.
            if(AS.isPlaying)
            AS.volume = value;
        }
    }

    IEnumerator WaitForStop() {
        // Waits for the durtion stored by the latest PlaySound.
        yield return new WaitForSeconds(durtion);
        AS.Stop();
    }
}
