/*
 * Turns an EXP popup into a label that destroys itself one second after Start. GetExpShow, sent by
 * EnemyControoler, writes the text and raises the tween's start by 50 and its end by 100, so the
 * label rises as it plays.
 */
using UnityEngine;

public class GetExp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 1.0f);
	}

	void GetExpShow(long exp){

		gameObject.GetComponent<UILabel>().text="EXP + "+exp.ToString();
		gameObject.GetComponent<UILabel>().depth=3;

		// The start is taken from the current position before being raised.
		gameObject.GetComponent<TweenPosition>().SetStartToCurrentValue();
		
		gameObject.GetComponent<TweenPosition>().from=new Vector3(gameObject.GetComponent<TweenPosition>().from.x, gameObject.GetComponent<TweenPosition>().from.y+50, gameObject.GetComponent<TweenPosition>().from.z);
		
		gameObject.GetComponent<TweenPosition>().to=new Vector3(gameObject.GetComponent<TweenPosition>().to.x, gameObject.GetComponent<TweenPosition>().to.y+100, gameObject.GetComponent<TweenPosition>().to.z);
	}

}
