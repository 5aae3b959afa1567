/*
 * Plays all of the game's audio from one scene component. Music uses one source, a looping warning
 * uses a second, and short effects are played on objects borrowed from two pools. An effect takes
 * a pooled object, plays a one-shot at the effect volume, and hands the object back after a fixed
 * wait, so pool size caps how many effects can overlap. Start loads the music and effect volumes
 * from PlayerPrefs. The Change methods switch them between 1 and 0 and save them. Before Start
 * runs, both volumes are 0.
 */
using UnityEngine;
using System.Collections;
using System;

using UnityEngine.UI;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Filled lazily by getInstance. If no AudioManager is in the scene it stays null, and the
	/// search is repeated on each later access.
	/// </summary>
	static private AudioManager instance = null;

	/// <summary>
	/// Sized from the enum's End member. PlayBombSE indexes it by bomb type number.
	/// </summary>
	[SerializeField] AudioClip[] bombSE = new AudioClip[Convert.ToInt32(DataMaster.BombType.End)];
	[SerializeField] AudioClip blackJellySE;
	[SerializeField] AudioClip iceShieldSE;
	[SerializeField] AudioClip bombBornSE;
	[SerializeField] AudioClip[] ballCharSE  = new AudioClip[Convert.ToInt32(DataMaster.BallType.End)];
	[SerializeField] AudioClip[] ballCharSE2 = new AudioClip[Convert.ToInt32(DataMaster.BallType.End)];
	[SerializeField] AudioClip pokkiSE;
	[SerializeField] AudioClip lineSE;
	[SerializeField] AudioClip openStageSE;
	[SerializeField] AudioClip openModeSE;
	[SerializeField] AudioClip buttonSE;
	[SerializeField] AudioClip bossHitSE;
	[SerializeField] AudioClip stageStartSE;
	[SerializeField] AudioClip feverOverSE;
	[SerializeField] AudioClip scoreUpSE;
	[SerializeField] AudioClip rockSE;
	[SerializeField] AudioClip levelUpSE;
	[SerializeField] AudioClip linkBallSE;
	[SerializeField] AudioClip seedSE;
	[SerializeField] AudioClip pokkiBarSE;
	[SerializeField] AudioClip redStarSE;
	[SerializeField] AudioClip rankPopupSE;
	[SerializeField] AudioClip rankBestMarkSE;
	[SerializeField] AudioClip bgmStageClear;
	[SerializeField] AudioClip timeUpSE;
	[SerializeField] AudioClip readySE;
	[SerializeField] AudioClip goSE;
	[SerializeField] AudioClip bubbleSE;
	[SerializeField] AudioClip batSE;
	[SerializeField] AudioClip bgmWin;
	[SerializeField] AudioClip bgmRankWin;
	[SerializeField] AudioClip bgmContinue;
	[SerializeField] AudioClip bgmFail;
	[SerializeField] AudioClip pokkiTimeSE;
	[SerializeField] AudioClip goodSE;
	[SerializeField] AudioClip amagingSE;
	[SerializeField] AudioClip perfectSE;
	[SerializeField] AudioClip niceSE;
	[SerializeField] AudioClip compleatedSE;
	[SerializeField] AudioClip touchScreenSE;
	[SerializeField] AudioClip ufoGetScoreSE;
	[SerializeField] AudioClip ufoClearSE;
	[SerializeField] AudioClip colorLightSE;
	[SerializeField] AudioClip getCoinSE;
	[SerializeField] AudioClip getStarSE;
	[SerializeField] AudioClip hammerSE;
	[SerializeField] AudioClip reaperSE;
	[SerializeField] AudioClip getGoldSE;
	[SerializeField] AudioClip smashSE;
	/// <summary>
	/// PlayBallSE clamps its index into this array, so with 12 entries any number from 11 upward
	/// plays the last clip.
	/// </summary>
	[SerializeField] AudioClip[] ballSE = new AudioClip[12];
	[SerializeField] AudioClip rankGradeUpSE;
	[SerializeField] AudioClip[] comboSE = new AudioClip[15];
	[SerializeField] AudioClip fruitSE;
	[SerializeField] AudioClip giftBoxIn;
	[SerializeField] AudioClip giftBoxOpen;
	[SerializeField] AudioClip giftStarIn;

	/// <summary>
	/// Carries the looping music and also one-shots such as stage clear, open stage and the win or
	/// fail jingles.
	/// </summary>
	[SerializeField] AudioSource bgmSource;
	[SerializeField] AudioSource warningSource;
	[SerializeField] GameObjectPool audioPool;
	[SerializeField] GameObjectPool ballAudioPool;

	/// <summary>
	/// Music and effect volumes, 1 for on and 0 for off when set through the Change methods. The
	/// flags track which state is current.
	/// </summary>
	private float volumeMusic = 0.0f;
	private bool isMusicOn = false;
	private float volumeSE = 0.0f;
	private bool isSEOn = false;
	private System.Random rand = new System.Random();

	public static AudioManager getInstance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType( typeof( AudioManager ) ) as AudioManager;
			}
			return instance;
		}
	}

	public bool IsMusicOn { get { return isMusicOn; } }
	public bool IsSEOn { get { return isSEOn; } }

	// Use this for initialization
	void Start()
	{
		Init();
	}

	void Init()
	{
		// When no key is stored, the volume defaults to 1. The flag is true only for exactly 1.0,
		// so a stored 0.5 plays at half volume but reports off.
		SetMusicVolume( PlayerPrefs.GetFloat( "MusicOn", 1.0f ) );
		isMusicOn = volumeMusic.Equals( 1.0f );

		SetSEVolume( PlayerPrefs.GetFloat( "SEOn", 1.0f ) );
		isSEOn = volumeSE.Equals( 1.0f );
	}

	public void PlayTitleBgm()
	{
		// Only silences the music and warning sources; no title clip is started.
		StopBgm();
	}

	public void PlayMainGameBgm()
	{
		StopBgm();

		// Loaded by path from Resources on every call. If nothing is found there, the cast gives a
		// null clip.
		bgmSource.clip = Resources.Load( "Audio/menumusic" ) as AudioClip;
		bgmSource.loop = true;
		bgmSource.volume = volumeMusic;
		bgmSource.Play();
	}

	public void PlayMainMenuBgm()
	{
		StopBgm();

		bgmSource.clip = Resources.Load( "Audio/mainsound" ) as AudioClip;
		bgmSource.loop = true;
		// A full music volume of 1.0 is lowered to 0.7 for the menu track. Any other value, such
		// as 0 when music is off, is used unchanged.
		bgmSource.volume = volumeMusic == 1.0f ? volumeMusic - 0.3f : volumeMusic;
		bgmSource.Play();
	}

	public void PlayClearSE()
	{
		// Played on the music source but at the effect volume, so it follows the effect setting
		// rather than the music setting.
		bgmSource.PlayOneShot( bgmStageClear, volumeSE );
	}

	public void PlayOpenStageSE()
	{
		bgmSource.PlayOneShot( openStageSE, volumeSE );
	}

	public void PlayLinkBallSE()
	{
		bgmSource.PlayOneShot( linkBallSE, volumeSE );
	}

	public void PlayOpenModeSE()
	{
		bgmSource.PlayOneShot( openModeSE, volumeSE );
	}

	public void PlayWinBgm()
	{
		// Stops the looping track first, then plays the jingle once as a one-shot. bgmSource.clip
		// stays unchanged and nothing loops.
		StopBgm();
		bgmSource.PlayOneShot( bgmWin, volumeMusic );
	}
	
	public void PlayRankWinBgm()
	{
		StopBgm();
		bgmSource.PlayOneShot( bgmRankWin, volumeMusic );
	}

	public void PlayContinueBgm()
	{
		StopBgm();
		bgmSource.PlayOneShot( bgmContinue, volumeMusic );
	}
	public void PlayFailBgm()
	{
		StopBgm();
		bgmSource.PlayOneShot( bgmFail, volumeMusic );
	}

	/// <summary>
	/// Stop playing the audio clip.
	/// </summary>
	public void StopBgm()
	{
		bgmSource.Stop();
		warningSource.Stop();
	}

	public void PlayBombSE( int typeNum )
	{
		// Type numbers at or past the array length are ignored without playing anything.
		if( typeNum < bombSE.Length )
		{
			StartCoroutine( PlaySEOnce( bombSE[typeNum] ) );
		}
	}

	public void PlayBombBornSE()
	{
		StartCoroutine( PlaySEOnce( bombBornSE ) );
	}

	public void PlayRankBestMarkSE()
	{
		// Passing true keeps the pooled object active for 3 seconds instead of 1, leaving room for
		// longer clips.
		StartCoroutine( PlaySEOnce( rankBestMarkSE, true ) );
	}

	public void PlayPokkiBarSE()
	{
		StartCoroutine( PlaySEOnce( pokkiBarSE ) );
	}

	public void PlayBlackJellySE()
	{
		StartCoroutine( PlaySEOnce( blackJellySE ) );
	}

	public void PlayRedStarSE()
	{
		StartCoroutine( PlaySEOnce( redStarSE ) );
	}

	public void PlayIceShiledSE()
	{
		StartCoroutine( PlaySEOnce( iceShieldSE ) );
	}

	public void PlayLevelUpSE()
	{
		StartCoroutine( PlaySEOnce( levelUpSE ) );
	}

	public void PlayGetGoldSE()
	{
		StartCoroutine( PlaySEOnce( getGoldSE ) );
	}

	public void PlayGradeUpSE()
	{
		StartCoroutine( PlaySEOnce( rankGradeUpSE, true ) );
	}

	public void PlayBallSE( int num )
	{
		// With 12 entries, 20 becomes 11 and -3 becomes 0 before indexing.
		if( num >= ballSE.Length )
		{
			num = ballSE.Length - 1;
		}
		else if( num < 0 )
		{
			num = 0;
		}
		StartCoroutine( PlaySEOnce( ballSE[num] ) );
	}

	public void PlayComboSE( int num )
	{
		// Same clamping as PlayBallSE over the 15 combo clips, so high combo counts repeat the
		// last clip.
		if( num >= comboSE.Length )
		{
			num = comboSE.Length - 1;
		}
		else if( num < 0 )
		{
			num = 0;
		}
		StartCoroutine( PlaySEOnce( comboSE[num] ) );
	}

	public void PlayPokkiSE()
	{
		StartCoroutine( PlaySEOnce( pokkiSE ) );
	}

	public void PlayLineSE()
	{
		StartCoroutine( PlaySEOnce( lineSE ) );
	}

	public void PlayButtonSE()
	{
		StartCoroutine( PlaySEOnce( buttonSE ) );
	}

	public void PlayBossHitSE()
	{
		StartCoroutine( PlaySEOnce( bossHitSE ) );
	}

	public void PlayStageStartSE()
	{
		StartCoroutine( PlaySEOnce( stageStartSE ) );
	}

	public void PlayFeverOverSE()
	{
		StartCoroutine( PlaySEOnce( feverOverSE, true ) );
	}

	public void PlayTimeUpSE()
	{
		StartCoroutine( PlaySEOnce( timeUpSE ) );
	}

	public void PlayBubbleSE()
	{
		StartCoroutine( PlaySEOnce( bubbleSE ) );
	}

	public void PlayScoreUpSE()
	{
		StartCoroutine( PlaySEOnce( scoreUpSE ) );
	}
	
	public void PlayRockSE()
	{
		StartCoroutine( PlaySEOnce( rockSE ) );
	}

	public void PlaySeedSE()
	{
		StartCoroutine( PlaySEOnce( seedSE ) );
	}

	public void PlayBatSE()
	{
		StartCoroutine( PlaySEOnce( batSE ) );
	}

	public void PlayWarningSE()
	{
		// Loops on its own source until StopWarningSE or StopBgm. The volume is read once at
		// start, so toggling effects later leaves a running warning at its old level.
		warningSource.loop = true;
		warningSource.volume = volumeSE;
		warningSource.Play();
	}

	public void StopWarningSE()
	{
		warningSource.Stop();
	}

	public void PlayRankPopupOpenSE()
	{
		StartCoroutine( PlaySEOnce( rankPopupSE ) );
	}

	public void PlayPokkiTimeSE()
	{
		StartCoroutine( PlaySEOnce( pokkiTimeSE, true ) );
	}

	public void PlayGoodSE()
	{
		StartCoroutine( PlaySEOnce( goodSE ) );
	}
	
	public void PlayAmagingSE()
	{
		StartCoroutine( PlaySEOnce( amagingSE ) );
	}

	public void PlayPerfectSE()
	{
		StartCoroutine( PlaySEOnce( perfectSE ) );
	}

	public void PlayNiceSE()
	{
		StartCoroutine( PlaySEOnce( niceSE ) );
	}

	public void PlayTouchScreenSE()
	{
		StartCoroutine( PlaySEOnce( touchScreenSE ) );
	}

	public void PlayUfoGetScoreSE()
	{
		StartCoroutine( PlaySEOnce( ufoGetScoreSE ) );
	}

	public void PlayUfoClearSE()
	{
		StartCoroutine( PlaySEOnce( ufoClearSE ) );
	}

	public void PlayColorLightSE()
	{
		StartCoroutine( PlaySEOnce( colorLightSE ) );
	}
		
	public void PlayGetCoinSE()
	{
		StartCoroutine( PlaySEOnce( getCoinSE ) );
	}

	public void PlayGetStarSE()
	{
		StartCoroutine( PlaySEOnce( getStarSE ) );
	}

	public void PlayHammerSE()
	{
		StartCoroutine( PlaySEOnce( hammerSE ) );
	}

	public void PlayReaperSE()
	{
		StartCoroutine( PlaySEOnce( reaperSE ) );
	}

	public void PlayCompleatedSE()
	{
		StartCoroutine( PlaySEOnce( compleatedSE ) );
	}

	public void PlayReadySE()
	{
		StartCoroutine( PlaySEOnce( readySE ) );
	}

	public void PlayGoSE()
	{
		StartCoroutine( PlaySEOnce( goSE ) );
	}
	
	public void PlayGiftBoxInSE()
	{
		StartCoroutine( PlaySEOnce( giftBoxIn ) );
	}
	
	public void PlayGiftBoxOpenSE()
	{
		StartCoroutine( PlaySEOnce( giftBoxOpen ) );
	}
	public void PlayGiftStarInSE()
	{
		StartCoroutine( PlaySEOnce( giftStarIn ) );
	}

	public void PlaySmashSE()
	{
		StartCoroutine( PlaySEOnce( smashSE ) );
	}

	public void PlayFruitSE()
	{
		// Fruit sounds draw on a separate pool, so bursts of them do not use up the objects shared
		// by every other effect.
		StartCoroutine( PlayFruitSEOnce() );
	}
	public void PlayBallCharSE( int charNum )
	{
	}

	IEnumerator PlaySEOnce( AudioClip clip, bool isLong = false )
	{
		// When the pool gives back no object, the effect is dropped rather than waiting for one to
		// free up.
		var objAudio = audioPool.Pop();
		if( !objAudio )
		{
			yield break;
		}

		objAudio.gameObject.SetActive( true );
		AudioSource audioSource = objAudio.GetComponent<AudioSource>();
		if( audioSource )
		{
			// The volume is read at play time, so an effect toggle affects only effects started
			// afterwards.
			audioSource.PlayOneShot( clip, volumeSE );
		}

		// The wait is fixed and does not depend on clip length. Deactivating the object stops its
		// audio, so a clip longer than 1 or 3 seconds is cut off. WaitForSeconds uses scaled time,
		// so with Time.timeScale at 0 the object is not returned.
		yield return new WaitForSeconds( isLong ? 3.0f : 1.0f );
		objAudio.gameObject.SetActive( false );
		// Returning the object here is what makes it available again. If the coroutine stops
		// early, for example when this component is disabled, the object stays out of the pool.
		audioPool.Push( objAudio );
	}

	IEnumerator PlayFruitSEOnce()
	{
		var objAudio = ballAudioPool.Pop();
		if( !objAudio )
		{
			yield break;
		}

		objAudio.gameObject.SetActive( true );
		AudioSource audioSource = objAudio.GetComponent<AudioSource>();
		if( audioSource )
		{
			audioSource.PlayOneShot( fruitSE, volumeSE );
		}
		
		yield return new WaitForSeconds( 1.0f );
		objAudio.gameObject.SetActive( false );
		ballAudioPool.Push( objAudio );
	}
	
	public void SetMusicVolume( float value )
	{
		// Updates the playing music at once, but does not touch isMusicOn.
		bgmSource.volume = volumeMusic = value;
	}

	public void SetSEVolume( float value )
	{
		// Only stores the value. Effects and the warning pick it up the next time they start.
		volumeSE = value;
	}

	public void ChangeMusicVolume()
	{
		// Flipping the flag forces an exact 1 or 0. Going from on to off silences the music source
		// immediately, and Init reads the saved value back as off on the next start.
		isMusicOn = !isMusicOn;		
		volumeMusic = isMusicOn ? 1.0f : 0.0f;
		SetMusicVolume( volumeMusic );

		PlayerPrefs.SetFloat( "MusicOn", volumeMusic );
		PlayerPrefs.Save();
	}

	public void ChangeSEVolume()
	{
		isSEOn = !isSEOn;		
		volumeSE = isSEOn ? 1.0f : 0.0f;
		SetSEVolume( volumeSE );

		// Saved under the key that Init reads, so the choice survives a restart.
		PlayerPrefs.SetFloat( "SEOn", volumeSE );
		PlayerPrefs.Save();
	}
}
