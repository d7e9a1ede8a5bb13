using UnityEngine;

/// <summary>
/// Init loads the scene named "1". Start and Update are empty.
/// </summary>
public class setrssss : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void Init(){
		Application.LoadLevel("1");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
