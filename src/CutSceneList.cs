/*
 * Keeps a list of the Cutscene components found on this object's direct children.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CutSceneList : MonoBehaviour {

    public List<Cutscene> CutScenes;

	void OnEnable () {
        // Rebuilt only outside play mode; during play the list saved with the scene is used as is.
        if (!Application.isPlaying)
        {
            CutScenes = new List<Cutscene>();
            CutScenes.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                // Children without a Cutscene are skipped, and grandchildren are not searched.
                Cutscene cutscene = transform.GetChild(i).GetComponent<Cutscene>();
                if (cutscene)
                    CutScenes.Add(cutscene);
             }
        }
    }
}
