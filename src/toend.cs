using UnityEngine;

public class toend : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Needs TextController.buttonchecker set and a mouse release before loading the ending.
	    if (TextController.buttonchecker && Input.GetMouseButtonUp(0)) {
			Application.LoadLevel ("gameclear");
		}
	}
}
