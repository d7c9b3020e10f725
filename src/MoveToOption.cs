using UnityEngine;

public class MoveToOption : MonoBehaviour {
	public GameObject Camera;
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 screenToWorldPointPosition = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);//マウスの座標を取得
			// The screen position is converted to world coordinates, as MoveToMain does.
			Collider2D col = Physics2D.OverlapPoint(screenToWorldPointPosition); //マウスの座標の位置にあるオブジェクトのコライダーを取得
			if(col){  //見つかったら(nullでなかったら)
				// Any collider under the pointer starts the camera moving right.
				Camera.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0); //カメラを移動
			}
	}

}
}
