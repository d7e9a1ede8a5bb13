/*
 * Keeps its GameObject across scene loads. A context-menu action keeps destroying objects named
 * "Tree" until none are found.
 */
using UnityEngine;

public class Dontde : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
				DontDestroyOnLoad (gameObject);
		}
		
		[ContextMenu("fgfgd")]
		void DestroyAllTrees () {
			while(GameObject.Find("Tree")!=null){
				DestroyImmediate(GameObject.Find("Tree"));
				}
		}
}
