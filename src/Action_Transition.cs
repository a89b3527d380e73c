/*
 * Registers a Transition entry in the cutscene menu; unlike the other actions it derives from
 * MonoBehaviour, and its methods do nothing.
 */
using UnityEngine;

[CutsceneEventOverrideName("Transition")]
[AddComponentMenu("Cutscene/Actions/Transition")]
public class Action_Transition : MonoBehaviour {

    void Start() {

    }

    void Update() {

    }
}
