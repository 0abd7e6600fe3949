using UnityEngine;

/// <summary>
/// Plays the game's sounds through this object's AudioSource: ball contacts, the two score bonuses
/// and button clicks.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	public AudioClip ColSound;
	public AudioClip BonusSound;
	public AudioClip CuBonusSound;
	public AudioClip ButtonClkSound;
	private AudioSource source;

	void Awake(){
		if(instance == null){
			instance = this;
		}
		source = GetComponent<AudioSource> ();
	}

	public void PlayColSound(){
		source.PlayOneShot (ColSound);
	}

	public void PlayBonus(){
		source.PlayOneShot (BonusSound);
	}

	public void PlayCuBonus(){
		source.PlayOneShot (CuBonusSound);
	}

	public void PlayButtonClk(){
		source.PlayOneShot (ButtonClkSound);
	}
}
