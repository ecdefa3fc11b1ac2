/*
 * Keeps the sound on/off setting in PlayerPrefs under "Sound" and mirrors it into
 * GlobalParam.audioFlg, the mute state of two audio sources, the camera's AudioListener and the
 * sound button's sprite; it also plays one-shot effects and the camera's background music. Start
 * applies the saved setting before playing the music, and SoundSwich flips it.
 * BGMController(false) sets a flag that Update reads each frame to fade the music out. A later
 * BGMController(true) or BGMPlayer(true) clears the flag and restarts the music at full volume.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    UISprite splite;
    /// <summary>
    /// Effect clips indexed by SoundPlay; an index outside the array throws.
    /// </summary>
    public AudioClip[] audioSoce;

    public GameObject mainCamera;
    public GameObject soundButton;
    AudioListener lisner;
    public AudioSource mainCameraAudio;

    AudioSource audio;

    /// <summary>
    /// While true, Update lowers the music volume each frame until it reaches zero.
    /// </summary>
    bool bgmChangeFlg;

    public AudioClip lastBattleBGM;

    float fadeSpeed = 1.0f;

    void Start()
    {
        lisner = mainCamera.GetComponent<AudioListener>();

        audio = gameObject.GetComponent<AudioSource>();
        // On first run there is no saved value, so the else branch stores "On" and starts unmuted
        // with the listener enabled.
        if (PlayerPrefs.HasKey("Sound"))
        {
            if (PlayerPrefs.GetString("Sound") == "On")
            {
                GlobalParam.audioFlg = true;
                audio.mute = false;
                mainCameraAudio.mute = false;
                if(soundButton.activeSelf)
                    soundButton.GetComponentInChildren<UIButton>().normalSprite = "Buttons_Sound";
            }
            else
            {
                GlobalParam.audioFlg = false;
                audio.mute = true;
                mainCameraAudio.mute = true;
                lisner.enabled = false;
                if (soundButton.activeSelf)
                    soundButton.GetComponentInChildren<UIButton>().normalSprite = "Buttons_Mute";
            }
        }
        else
        {
            PlayerPrefs.SetString("Sound", "On");
            GlobalParam.audioFlg = true;
            audio.mute = false;
            mainCameraAudio.mute = false;

            lisner.enabled = true;

            // On first run the button sprite is set through UISprite only on the title step.
            if(GlobalParam.nowStep == GlobalParam.STEP.TITLE)
                soundButton.GetComponentInChildren<UISprite>().spriteName = "Buttons_Sound";
        }

        mainCamera.GetComponent<AudioSource>().Play();
    }

    void Update()
    {
        if (bgmChangeFlg)
        {

            // fadeSpeed is volume lost per second: at 1.0 and 60 fps each frame takes about 0.017,
            // so full volume fades out in about one second.
            var deltaFadeSpeed = Mathf.Clamp01(Time.deltaTime * fadeSpeed);

            mainCameraAudio.volume -= deltaFadeSpeed;

            // Volume is left at zero after the fade; a later Play in BGMController or BGMPlayer
            // restores it.
            if (mainCameraAudio.volume <= 0)
            {
                bgmChangeFlg = false;
            }
        }
    }

    public void SoundSwich()
    {
        if (GlobalParam.audioFlg)
        {
            GlobalParam.audioFlg = false;
            audio.mute = true;
            mainCameraAudio.mute = true;
            lisner.enabled = false;

            PlayerPrefs.SetString("Sound", "Off");

            soundButton.GetComponentInChildren<UIButton>().normalSprite = "Buttons_Mute";
        }
        else
        {
            GlobalParam.audioFlg = true;
            audio.mute = false;
            mainCameraAudio.mute = false;
            lisner.enabled = true;

            PlayerPrefs.SetString("Sound", "On");

            soundButton.GetComponentInChildren<UIButton>().normalSprite = "Buttons_Sound";
        }
    }

    public void SoundPlay(int audioNum)
    {
        if (GlobalParam.audioFlg)
        {
            // Effects are skipped rather than muted while sound is off.
            audio.PlayOneShot(audioSoce[audioNum]);
        }
    }

    public void BGMController(bool swich)
    {
        if (swich)
        {
            bgmChangeFlg = false;
            mainCameraAudio.volume = 1;
            mainCameraAudio.Play();
        }
        else
        {
            bgmChangeFlg = true;
        }
    }

    public void BGMPlayer(bool swich)
    {
        if (swich)
        {
            bgmChangeFlg = false;
            mainCameraAudio.volume = 1;
            mainCameraAudio.Play();
        }
        else
        {
            mainCameraAudio.Stop();
        }
    }
}
