/*
 * Types each entry of scenarios into uiText over time and advances on a mouse release. SetNextLine
 * loads a line and resets the timing fields. Update turns elapsed time into a character count, and
 * a release during typing finishes the line at once. It blinks this object's sprite while more
 * lines remain. After the last line it sets buttonchecker, and on a release it loads the scene
 * that follows the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
    public static bool buttonchecker = false;
    public string[] scenarios; 

	[SerializeField]
	private Text uiText;
	
    /// <summary>
    /// Read once, when the class is first used. Seconds per character are (101 - serifSpeed) /
    /// 1000, so a value of 51 gives 0.05 s per character.
    /// </summary>
    private static int serifSpeed = optionstatus.intervalForCharacterDisplay;
  // 文字の表示にかかる時間 
    private float intervalForCharacterDisplay = (101-serifSpeed)/1000.0f; 
    private string currentText = string.Empty; // 現在の文字列 
    private float timeElapsed = 1.0f; // 文字列の表示を開始した時間 
    private int lastUpdateCharacter = -1; // 表示中の文字数 
    // 現在の行番号
    private int currentLine; //ゲームシーン用
	private int currentLine2; //タイトルシーン用
	// 次の文字列表示までの待ち時間
	private float timeUntilDisplay;
// 文字列の表示が完了しているかどうか 
    public bool IsCompleteDisplayText
    {
        get { return Time.time > timeElapsed + timeUntilDisplay; } 
    }
    //time
    private double blinkAlpha;
    private double blinkAngle;
    // Use this for initialization
    void Start () {
        buttonchecker = false;
        // The first line appears one second after Start.
        Invoke("SetNextLine", 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(IsCompleteDisplayText == false){ //タップして文字列を表示させている間　は下のタップがうーん
            GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
        }
        // currentLine > 0 means a line has been set, and != scenarios.Length means more remain, so
        // the indicator blinks only between lines.
        if(IsCompleteDisplayText == true && currentLine != scenarios.Length && currentLine > 0){ //タップをして文字列を表示させたけど、
            blinkAngle += 5;                                                  //まだ台詞が残っているとき上の点滅
            // blinkAngle grows 5 degrees per frame, so the indicator alpha pulses between 0 and 1.
            blinkAlpha = System.Math.Abs(System.Math.Cos(blinkAngle * Mathf.Deg2Rad));//度をラジアンに変換
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (float)blinkAlpha);
        }
        if (IsCompleteDisplayText) //文字列を表示させて、さらにタップもしていないとき
        {
            
            if (currentLine < scenarios.Length && Input.GetMouseButtonUp(0)) //クリックしたら
            {
                //次の行の文字を表示できる
                SetNextLine(); //次の台詞表示させる
            }

            if (currentLine == scenarios.Length && IsCompleteDisplayText) //全部台詞をセットして、文字も表示させていたら
            {
                buttonchecker = true; //スキップボタンを表示させる
            }
            // Scene names not listed below load nothing, so the last line stays on screen.
            if (currentLine == scenarios.Length && IsCompleteDisplayText && Input.GetMouseButtonUp(0)) //クリックしたら
            {
                //次のシーンに移ります
                if (Application.loadedLevelName == "story1-1")
                {
                    Application.LoadLevel("Stage1-2");
                }
                if (Application.loadedLevelName == "story1-2")
                {
                    Application.LoadLevel("story2-0");
                }
                if (Application.loadedLevelName == "story2-0")
                {
                    Application.LoadLevel("Stage2-1");
                }
                if (Application.loadedLevelName == "story2-1")
                {
                    Application.LoadLevel("Stage2-2");
                }
                if (Application.loadedLevelName == "story2-2")
                {
                    Application.LoadLevel("story3-0");
                }
                if (Application.loadedLevelName == "story3-0")
                {
                    Application.LoadLevel("Stage3-1");
                }
                if (Application.loadedLevelName == "story3-1")
                {
                    Application.LoadLevel("Stage3-2");
                }
            }


        }
        else  //台詞をセットしたけど文字を表示させていないとき(つまりタップした直後)
        {
            // With timeUntilDisplay at 0 the ratio below clamps to 1, so the whole line shows;
            // since this is the else branch, the same release can't also advance the line.
            if (Input.GetMouseButtonUp(0)) //クリックしたら
            {
                timeUntilDisplay = 0; //台詞をすぐに表示させる
            }
        }

        // Fraction of the typing time elapsed, times the line length. Example: 20 characters at
        // 0.05 s each give timeUntilDisplay 1.0; 0.5 s in, 0.5 × 20 = 10 characters.
        int displayCharacterCount = (int)(Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length);

        // The text is rewritten only when the count changes; the -1 set by SetNextLine forces the
        // first write.
        if (displayCharacterCount != lastUpdateCharacter)
        {
            uiText.text = currentText.Substring(0, displayCharacterCount); //現在表示させるべき文字を割り出して表示                                                                          
            lastUpdateCharacter = displayCharacterCount;
        }
	
	}
	//--------次の台詞の表示--------　（台詞を入れて、文字を表示させる色々なものをリセットする）
    private void SetNextLine()
    {
        // currentLine is read and then incremented, so it counts lines already set and equals
        // scenarios.Length after the last one.
        currentText = scenarios[currentLine]; //次の台詞を入れて

        currentLine++;
        
        
        timeUntilDisplay = currentText.Length * intervalForCharacterDisplay; //文字が全部表示されるまでの時間をカウントし
        timeElapsed = Time.time; //次の台詞表示の秒数をカウントするためのもの
        lastUpdateCharacter = -1;
    }
	//--------------------
}
