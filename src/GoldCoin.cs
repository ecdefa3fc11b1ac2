/*
 * A coin that launches after a random delay of up to 0.35 s with a random upward velocity. After
 * 0.95 s it spawns hideEff, plays goldGetAudio, adds gold for its type and destroys itself.
 * GetGolgType sets the type and size.
 */
using UnityEngine;

public class GoldCoin : MonoBehaviour {


	float hideTime=0.95f;
	
	public GameObject hideEff;
	
	float hideAddTime;



	private Vector3 defaltVec;

	private bool activeFlg=false;

	void Awake(){
		float timeRnd=Random.Range(0.0f, 0.35f);
		// The random delay staggers coins spawned together.
		Invoke("CoinActive", timeRnd);
	}


	void CoinActive(){
		float po_x=Random.Range(-1f, 1f);
		float po_y=Random.Range(3f, 5f);

		gameObject.GetComponent<Rigidbody>().velocity=new Vector3(po_x, po_y, 0);



		gameObject.GetComponent<MeshRenderer>().enabled=true;
		activeFlg=true;

	}
	
	// Update is called once per frame
	void Update () {

		if(activeFlg==true){

			hideAddTime+=Time.deltaTime;
			
			if(hideAddTime>hideTime){

				Instantiate(hideEff, gameObject.transform.position, hideEff.transform.rotation);

				soundController.SoundPlay(goldGetAudio);

				// Types 1–8 add 1, 2, 4, 6, 8, 10, 15 or 20 gold; any other value adds nothing.
				switch (goldType) {
					case 1:
					GlobalParam.haveGold+=1;
						break;
					case 2:
					GlobalParam.haveGold+=2;
						break;
					case 3:
					GlobalParam.haveGold+=4;
						break;
					case 4:
					GlobalParam.haveGold+=6;
						break;
					case 5:
					GlobalParam.haveGold+=8;
						break;
					case 6:
					GlobalParam.haveGold+=10;
						break;
					case 7:
					GlobalParam.haveGold+=15;
						break;
					case 8:
					GlobalParam.haveGold+=20;
						break;
				}

				Destroy(gameObject);

			}
		}

	}

	int goldType;

	/// <summary>
	/// Multiplies the current scale, from 0.8x for type 1 to 1.5x for type 8, so a second call
	/// compounds.
	/// </summary>
	void GetGolgType(int _goldType){
		
		goldType=_goldType;
		
		switch (goldType) {
		case 1:
			gameObject.transform.localScale*=0.8f;
			break;
		case 2:
			gameObject.transform.localScale*=0.9f;
			break;
		case 3:
			gameObject.transform.localScale*=1.0f;
			break;
		case 4:
			gameObject.transform.localScale*=1.1f;
			break;
		case 5:
			gameObject.transform.localScale*=1.2f;
			break;
		case 6:
			gameObject.transform.localScale*=1.3f;
			break;
		case 7:
			gameObject.transform.localScale*=1.4f;
			break;
		case 8:
			gameObject.transform.localScale*=1.5f;
			break;
		}
	}

	public int goldGetAudio;

	public SoundController soundController;


}
