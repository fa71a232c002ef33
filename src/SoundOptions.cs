/*
 * Restores the music and sound-effect switches from PlayerPrefs keys "Music" and "SFX", where 1
 * means on. On first run each key is stored as 1 and turned on. Toggles flip the state, swap the
 * icon and store the new value. On means music volume 0.75 and effect volume 1; off means 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOptions : MonoBehaviour {

	public AudioSource music;
	public AudioSource[] sfx;

	public Image musicImage, sfxImage;
	public Sprite mOn, mOff, sOn, sOff;
	bool musicOn, sfxOn;

	void Awake()
	{
		if(!PlayerPrefs.HasKey("Music")) // First time player
		{
			PlayerPrefs.SetInt("Music", 1);
			TurnMusicOn();
			musicOn = true;
		}
		else
		{
			// Any stored value other than 1 counts as off.
			if(PlayerPrefs.GetInt("Music") == 1)
				TurnMusicOn();
			else
				TurnMusicOff();
		}

		if(!PlayerPrefs.HasKey("SFX")) // First time player
		{
			PlayerPrefs.SetInt("SFX", 1);
			TurnSFXOn();
			sfxOn = true;
		}
		else
		{
			if(PlayerPrefs.GetInt("SFX") == 1)
			{
				TurnSFXOn();
			}
			else
			{
				TurnSFXOff();
			}
		}
	}

	/// <summary>
	/// Changes each listed effect source's volume and the icon only; PlayerPrefs is written by the
	/// toggles.
	/// </summary>
	public void TurnSFXOn()
	{
		sfxOn = true;
		sfxImage.sprite = sOn;
		for (int i = 0; i < sfx.Length; i++)
		{
			sfx[i].volume = 1f;
		}
	}
	public void TurnSFXOff()
	{
		sfxOn = false;
		sfxImage.sprite = sOff;
		for (int i = 0; i < sfx.Length; i++)
		{
			sfx[i].volume = 0f;
		}
	}
	public void TurnMusicOn()
	{
		music.volume = 0.75f;
		musicOn = true;
		musicImage.sprite = mOn;
	}
	public void TurnMusicOff()
	{
		music.volume = 0f;
		musicOn = false;
		musicImage.sprite = mOff;
	}
	public void ToggleMusic()
	{
		if(musicOn)
		{
			TurnMusicOff();
			// The Turn methods do not write PlayerPrefs, so the toggles store the choice
			// themselves.
			PlayerPrefs.SetInt("Music", 0);
		}
		else
		{
			TurnMusicOn();
			PlayerPrefs.SetInt("Music", 1);
		}
	}
	public void ToggleSFX()
	{
		if(sfxOn)
		{
			TurnSFXOff();
			PlayerPrefs.SetInt("SFX", 0);
		}
		else
		{
			TurnSFXOn();
			PlayerPrefs.SetInt("SFX", 1);
		}
	}
}
