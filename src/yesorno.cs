/*
 * Hides the yes and no buttons at start and shows them once TextController.buttonchecker is set.
 * Each of the four public handlers hides both buttons and loads a scene: tutorial, Stage1-1,
 * story3-3 or story3-4.
 */
using UnityEngine;
using UnityEngine.UI;

public class yesorno : MonoBehaviour {

	[SerializeField]
	private Button yesbu;
	[SerializeField]
	private Button nobu;

	void Start () {
		yesbu.gameObject.SetActive(false);
		nobu.gameObject.SetActive(false);
	}
	void Update () {
		// Nothing here hides the buttons again, so once the flag is set they stay visible until a
		// handler runs.
		if (TextController.buttonchecker) {
			yesbu.gameObject.SetActive (true);
			nobu.gameObject.SetActive (true);
		}
	}

			public void yes () {

			Application.LoadLevel ("tutorial");
			yesbu.gameObject.SetActive(false);
			nobu.gameObject.SetActive(false);
		
		}
		
		
		public void no () {
		    
			Application.LoadLevel ("Stage1-1");
			yesbu.gameObject.SetActive(false);
			nobu.gameObject.SetActive(false);
			
		}

	public void yes2 () {
		
		yesbu.gameObject.SetActive(false);
		nobu.gameObject.SetActive(false);
		Application.LoadLevel ("story3-3");
		
	}
	
	
	public void no2 () {
		
		yesbu.gameObject.SetActive(false);
		nobu.gameObject.SetActive(false);
		Application.LoadLevel ("story3-4");
		
	}
}
