using UnityEngine;

public class MoveToMain : MonoBehaviour {
    bool click;  //クリックしたかどうか
	private float t; //時間（0～ｔの間でスピードにして移動距離を計算）
    public GameObject camera;
    Vector3 position2;
    Vector3 screenToWorldPointPosition2;
    private float y = 0;
    private float speed = 0.05f; //移動速度

	// Use this for initialization
	void Start () {
		click = false;
	}

	// Update is called once per frame
	void Update () {
		// Reaching y 0 ends the slide and restores the start values for the next click.
		if (camera.transform.position.y >= 0) {//カメラが移動しきったら
				camera.GetComponent<Rigidbody2D> ().velocity = transform.up * 0;//カメラに YZの力をかけていたら移動を0にする
				click = false;  //クリックしたifはfalseにする
				t = 0;  //y座標のスピードをリセット
				y = 0; //y座標の変位をリセット
		}
		if (click) {  //クリックしている間
				// Position is set before y is updated, so the camera lags one step behind the
				// curve.
				camera.GetComponent<Transform>().position = new Vector3(0, y-5.4f, -10);
				// Smoothstep: t from 0 to 1 gives y from 0 to 5.4, fast in the middle and slow at
				// both ends; at t=0.5, y=2.7.
				y = t * t * (3 - 2 * t) *5.4f; //3次関数を使ってカメラの移動を速く→遅くにする
				t += 0.02f; //時間を増やす
		} 
        // Clicks are accepted only while the camera rests at the bottom position near -5.4.
        if (camera.transform.position.y <-5.3 && Input.GetMouseButtonDown(0)) //マウスを押している間
        {
            position2 = Input.mousePosition; //マウスの座標を取得
			position2.z = 10;
			screenToWorldPointPosition2 = Camera.main.ScreenToWorldPoint(position2); //マウスの座標からワールド座標を出す
			Collider2D col = Physics2D.OverlapPoint(screenToWorldPointPosition2); //ポインタの地点のすべてのコライダーを取得
            if (col != null && col.gameObject.tag == "option") //押されたのがオプションシーンに行くタグを持っていたら
            {
				click = true; //クリックしたifをtrueにする
            }
        }
    }
}
