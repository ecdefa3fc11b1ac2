/*
 * Plays sound effects chosen by index and controls global mute and background music. Start reads
 * the "Sound" PlayerPrefs key, writing "On" if the key is missing. It copies the result into
 * GlobalParam.audioFlg and mutes or unmutes this object's AudioSource and the main camera's
 * AudioSource. SoundSwich flips that state and saves it. Music on the camera fades out over frames
 * in Update after BGMController(false), and BGMController(true) or BGMPlayer(true) restart it at
 * full volume.
 */
using UnityEngine;

public class EndingSoundController : MonoBehaviour {

	//オーディオデータ格納場所
	// 0 : モンスターに当たった際の無敵演出
	// 1 : モンスターに当たった際のダメージ判定
	// 2 : 爆弾爆発時
	// 3 : ターン中の移動音
	// 4 : 剣士の攻撃
	// 5 : 逃げる際の音
	// 6 : カード選択時の音
	// 7 : ボタンクリック時の音
	// 8 : ゲームオーバー時の音
	// 9 : スタート時の音
	// 10 : 演出時の高速スライド
	// 11 : 弓使い演出カモメ出現時
	// 12 : 弓使い演出矢の音
	// 13 : メニュー開いた時の音
	// 14 : スキルウィンドウ開いた時の音
	// 15 : キャラペインの"+"が出た時の音
	// 16 : キャラウィンドウ閉じた時の音
	// 17 : キャラLVup時の音
	// 18 : 武将の攻撃音
	// 19 : 魔法使いの攻撃
	// 20 : セージの攻撃音
	// 21 : 弓使いの攻撃音
	// 22 : 鍛冶師の攻撃音
	// 23 : 神の剣の発射音

	private UISprite splite;
	/// <summary>
	/// Indexed by SoundPlay's argument, following the list above; an index past the end throws.
	/// </summary>
	public AudioClip[] audioSoce;

	public GameObject mainCamera;
	private AudioListener lisner;
	private AudioSource mainCameraAudio;
	private AudioSource audio;

	private bool bgmChangeFlg;
	private float fadeSpeed = 1f;

	

	void Start () {
		lisner = mainCamera.GetComponent<AudioListener>();
		mainCameraAudio = mainCamera.GetComponent<AudioSource>();
		audio = gameObject.GetComponent<AudioSource>();

		// When the saved value is "On", the listener is left in its scene state; only the "Off"
		// branch and the first-run branch set it.
		if(PlayerPrefs.HasKey("Sound")){
			if(PlayerPrefs.GetString("Sound") == "On"){
				GlobalParam.audioFlg = true;
				audio.mute = false;
				mainCameraAudio.mute = false;
			}else{
				GlobalParam.audioFlg = false;
				audio.mute = true;
				mainCameraAudio.mute = true;
				lisner.enabled = false;
			}
		}else{
			PlayerPrefs.SetString("Sound","On");
			GlobalParam.audioFlg = true;
			audio.mute = false;
			mainCameraAudio.mute = false;
			lisner.enabled = true;
		}
	}
	
	void Update () {
		if(bgmChangeFlg){
			// With fadeSpeed 1, each frame lowers the volume by deltaTime, so music fades from 1
			// to 0 in about one second. Clamp01 caps a long frame's step at 1. The clip keeps
			// playing at volume 0, because the fade never calls Stop.
			float t = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
			mainCameraAudio.volume -= t;

			if(mainCameraAudio.volume <= 0){
				bgmChangeFlg = false;
			}
		}
	}

	public void SoundSwich(){
		if(GlobalParam.audioFlg){
			GlobalParam.audioFlg = false;
			audio.mute = true;
			mainCameraAudio.mute = true;
			lisner.enabled = false;

			PlayerPrefs.SetString("Sound","Off");
		}else{
			GlobalParam.audioFlg = true;
			audio.mute = false;
			mainCameraAudio.mute = false;
			lisner.enabled = true;

			PlayerPrefs.SetString("Sound","On");
		}
	}

	public void SoundPlay (int audioNum){
		// When sound is off, effects are skipped entirely, in addition to the sources being muted.
		if(GlobalParam.audioFlg){
			audio.PlayOneShot(audioSoce[audioNum]);
		}
	}

	public void BGMController(bool swich){
		if(swich){
			bgmChangeFlg = false;
			mainCameraAudio.volume = 1;
			mainCameraAudio.Play();
		}else{
			bgmChangeFlg =true;
		}
	}

	public void BGMPlayer(bool swich){
		if(swich){
			bgmChangeFlg = false;
			mainCameraAudio.volume = 1;
			mainCameraAudio.Play();
		}else{
			// Stops the music at once instead of fading, and leaves bgmChangeFlg unchanged.
			mainCameraAudio.Stop();
		}
	}
}
