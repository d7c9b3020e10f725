/*
 * Ends a stage. Win or Lose, received as messages, plays a result clip, sends turai to
 * gamecontroller and Stopmusc to bgm, shows a banner and schedules a delayed step. After a loss,
 * losing shows the two buttons, whose handlers yes and no reload this scene or load title. After a
 * win, moveScript loads the story scene for this stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinLose : MonoBehaviour {

    //--------GameController--------
    public GameObject gamecontroller;
    //-------------------------------

    //--------Audio--------
    [SerializeField]
    private AudioClip Win1;
    [SerializeField]
    private AudioClip Lose1;
    private AudioSource audioSource;
    //-------------------------------

    //-----------画像-------------
    public GameObject gabagaba;
    public GameObject bgm;
    public Button yesbut;
    public Button nobut;
    public GameObject win;
    public GameObject lose;
    //-------------------------------

	// Use this for initialization
	void Start () 
	{
        // Start hides every banner and button so that only Lose or Win reveal them.
        audioSource = GetComponent<AudioSource>();
        // The BGMVolume option divided by 100 gives the 0 to 1 volume.
        audioSource.volume = optionstatus.BGMVolume / 100f;
        win.gameObject.SetActive(false);
        lose.gameObject.SetActive(false);
        gabagaba.gameObject.SetActive(false); //どんぐりを無効化
        yesbut.gameObject.SetActive(false);
        nobut.gameObject.SetActive(false);
	}
	
	private void losing(){
        gabagaba.gameObject.SetActive(true); //どんぐり有効化
        yesbut.gameObject.SetActive(true);
        nobut.gameObject.SetActive(true);
	}
	
    public void yes(){
            // Loading the current scene by name restarts the stage.
            Application.LoadLevel(Application.loadedLevelName);
     }
     
     public void no(){
        	Application.LoadLevel("title");
     }
        
 public void Lose(){ //負けたら
   	    audioSource.clip = Lose1; //audiologを負けた時用に
    	audioSource.Play(); //audiolog再生
        gamecontroller.SendMessage("turai");
        bgm.SendMessage("Stopmusc");
        lose.gameObject.SetActive(true);
        // Invoke finds losing by its name string, so renaming the method stops the buttons from
        // appearing.
        Invoke("losing", 3.0f); //3秒後（つまり主人公達が立ち止まって、audiolog再生し終えた後）に三丈がざわめく
    }
    
    public void Win(){   //勝ったら
        audioSource.clip = Win1;  //audiologを勝った時用に変更
    	audioSource.Play(); //audiolog再生
        gamecontroller.SendMessage("turai");
        bgm.SendMessage("Stopmusc");
        win.gameObject.SetActive(true);
        Invoke("moveScript",6.0f); //6秒後（つまり主人公達が立ち止まって、audiolog再生し終えた後）に霞を明かす
    }


	void moveScript(){ //霞を明かす
		// Each Stage scene maps to the story scene with the same numbers; any other scene name
		// loads nothing.
		if(Application.loadedLevelName == "Stage1-1"){
			Application.LoadLevel("story1-1");
		}
		if(Application.loadedLevelName == "Stage1-2"){
			Application.LoadLevel("story1-2");
		}
		if(Application.loadedLevelName == "Stage2-1"){
			Application.LoadLevel("story2-1");
		}
		if(Application.loadedLevelName == "Stage2-2"){
			Application.LoadLevel("story2-2");
		}
		if(Application.loadedLevelName == "Stage3-1"){
			Application.LoadLevel("story3-1");
		}
		if(Application.loadedLevelName == "Stage3-2"){
			Application.LoadLevel("story3-2");
		}
	}
}
