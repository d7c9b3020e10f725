/*
 * Plays the BGM clip from Start at the BGMVolume option scaled to 0–1, and stops it when another
 * object sends the Stopmusc message, as WinLose does.
 */
using UnityEngine;

public class bgmchange : MonoBehaviour {

    //----------Audio-------------
    public AudioSource audioSource;  // AudioSourceへの参照格納用
    [SerializeField]
    private AudioClip BGM;     //濡れた影BGM
	
	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = optionstatus.BGMVolume/100f;
        audioSource.clip = BGM;
        audioSource.Play();
	}

    public void Stopmusc()
    {
        audioSource.Stop();
    }
	
	void Update () {
	
	}
}
//----------------------------
