/*
 * Steps a sprite through the setumei slides on each mouse click. Once the seventh slide shows,
 * tttt moves to (-100,-100,-100), and the click showing the eighth slide loads Stage1-1.
 */
using UnityEngine;

public class tutorial : MonoBehaviour {

	public GameObject tttt;
	public GameObject test;
	 int i;
	
	// Use this for initialization
	void Start () {

		i = 0;
		test.GetComponent <SpriteRenderer> ().sprite = setumei [i];
		i++;
	}
	
	// Update is called once per frame
	void Update () {
	   if(Input.GetMouseButtonDown(0)){
			test.GetComponent <SpriteRenderer> ().sprite = setumei [i];
			i++;
			if(i==7){
				tttt.gameObject.transform.position = new Vector3(-100f, -100f, -100f);
			}
			if(i==8){
		        Application.LoadLevel ("Stage1-1");
			}
			}
		    
	}
	public Sprite[] setumei = new Sprite[8];
}
