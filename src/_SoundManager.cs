/*
 * Plays UI and explosion one-shots through one source and background music through another. It
 * also toggles the global listener volume between 1 and 0 with a matching icon. Awake publishes
 * the latest instance for other scripts.
 */
using UnityEngine.UI;
using UnityEngine;

public class _SoundManager : MonoBehaviour
{
	public static _SoundManager instance;

	[Header("Sound Images")]
	public Image soundImage;
	public Sprite soundOn;
	public Sprite soundOff;

	[Header("Audio Clips")]
	public AudioClip buttonClipSound;
	public AudioClip BG_Music;
	public AudioClip explosionSound;

	[Header("Audio Sources")]
	public AudioSource OneClickShot;
	public AudioSource BG_Source;

	void Awake()
	{
		instance = this;
	}

	public void PlayButtonClickSound()
	{
		OneClickShot.PlayOneShot(buttonClipSound);
    }


    public void PlayExplosionSound()
    {
        OneClickShot.PlayOneShot(explosionSound);
    }

    public void PlayBG_Music()
    {
		BG_Source.clip = BG_Music;
		BG_Source.Play();
    }

    public void OnSoundButtonClick()
	{
		PlayButtonClickSound();
		// Only a volume of exactly 1 or 0 switches; any other value leaves both the icon and the
		// volume unchanged.
		if (AudioListener.volume == 1)
		{
			soundImage.sprite = soundOff;
			AudioListener.volume = 0;
		}
		else if (AudioListener.volume == 0)
		{
			soundImage.sprite = soundOn;
			AudioListener.volume = 1;
		}
	}
}
