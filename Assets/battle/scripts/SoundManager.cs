/*
 * Plays music and effects as separate AudioSource objects under the MusicOb container, and
 * switches background tracks by finding them by GameObject name. PlayAudioClip names each new
 * object after its clip, so NotifySoundSwitch and ControlBGM only see a track as present when the
 * clip at the index they use carries the matching name. bSoundClosed blocks new playback, and
 * Update fades mainAudio in and out across timed restarts.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public enum SoundType
	{
		MainPageSound = 0,
		BattleSound = 1,
		BattleWin,
		ComicBattle,
		ComicLose
	};

    AudioSource mainAudio;
    int loopNum;
    float loopDelay;
	bool startLoop;
	float t;
	int count;
	float initVolume;
    GameObject mainCamera;

	public string musicName;
	string lastMusicName;
	GameObject MusicOb;
	public AudioClip[] musicClips;

	/// <summary>
	/// When true, PlayAudioClip creates nothing and returns null. Sources already playing are left
	/// alone, except the background track that ControlBGM removes.
	/// </summary>
	[HideInInspector]
	public bool bSoundClosed = false;
	void Awake()
	{
		MusicOb = new GameObject ("MusicOb");
	}

	void Start(){
	}

	/// <summary>
	/// Each call creates a new child object under MusicOb named after the clip. Non-looping sources
	/// stay there until ClearEffectAudio removes them.
	/// </summary>
	public AudioSource PlayAudioClip(AudioClip clip, Transform trans = null, float volume = 1, bool loopMode = false)
	{
        AudioSource source = null;
		if (!bSoundClosed) {
			GameObject go = new GameObject (clip.name);
			source = go.AddComponent<AudioSource> ();
			source.transform.parent = MusicOb.transform;

			source.clip = clip;
			source.volume = volume;
			source.loop = loopMode;
			source.Play ();
		}
        return source;
	}

	//清除音效
	public void ClearEffectAudio(){
		// Removes every child source except the two named music tracks, so ComicBattle and
		// ComicLose tracks are cleared too.
		AudioSource[] mSources = MusicOb.GetComponentsInChildren<AudioSource> ();
		for (int i =0; i < mSources.Length; i++) {
			if(mSources[i].name != "BackgroundMusic" && mSources[i].name != "BattleMusic")
				Destroy (mSources [i].gameObject);
		}
	}

	void FixedUpdate () {
	
	}

	/// <summary>
	/// Plays the first clip whose name matches, once at full volume; no match does nothing.
	/// </summary>
	public void PlayAudio(string name)
	{
		for (int i = 0; i < musicClips.Length; i++) {
			if(musicClips[i].name == name){
				PlayAudioClip (musicClips [i], null, 1, false);
				break;
			}
		}
	}

	//关闭BGM
	public void StopAllMusic(){
		// ComicBattle and ComicLose tracks are not stopped here.
		StopBattleMusic ();
		GameObject oldMusic = GameObject.Find ("BackgroundMusic");
		if (oldMusic != null) {
			Destroy (oldMusic.gameObject);
		}
	}
	public void StopBattleMusic(){
		GameObject oldMusic = GameObject.Find ("BattleMusic");
		if (oldMusic != null) {
			Destroy (oldMusic.gameObject);
		}
	}

	/// <summary>
	/// Applies bSoundClosed to the background track only. It starts musicClips[0] looping when the
	/// track is missing, or destroys the track when sound is closed.
	/// </summary>
	public void ControlBGM(){
		//回复音效
		if (!bSoundClosed) {
			GameObject musicBg = GameObject.Find("BackgroundMusic");
			if( musicBg == null){
				PlayAudioClip(musicClips[0], null, 1, true);
			}
		}
		else
		{
			//关掉音效
			GameObject musicBg = GameObject.Find("BackgroundMusic");
			if(musicBg != null)
			{
				Destroy(musicBg.gameObject);
			}
		}
	}
	/// <summary>
	/// Each branch starts its own track if it is missing and destroys the other three, so at most
	/// one of the four named tracks remains. It uses clip indices 0, 1, 6 and 7, so the comic cases
	/// need at least eight clips. BattleWin has no branch and changes nothing.
	/// </summary>
	public void NotifySoundSwitch(SoundType type)
	{
		// The track is started only when no BackgroundMusic object exists, so repeated calls do
		// not stack copies.
		if (type == SoundType.MainPageSound) {
			GameObject musicBg = GameObject.Find("BackgroundMusic");
			if( musicBg == null){
			PlayAudioClip(musicClips[0], null, 1, true);
			}
			
			GameObject battleMusic = GameObject.Find("BattleMusic");
			if(battleMusic != null){
				Destroy(battleMusic.gameObject);
			}
			
			GameObject comicMu1 = GameObject.Find("ComicBattle");
			if(comicMu1 != null)
			{
				Destroy(comicMu1.gameObject);
			}
			GameObject comicMu2 = GameObject.Find("ComicLose");
			if(comicMu2 != null)
			{
				Destroy(comicMu2.gameObject);
			}
		}
		else if(type == SoundType.BattleSound)
		{
			GameObject battleMusic = GameObject.Find("BattleMusic");
			if(battleMusic == null){
				PlayAudioClip(musicClips[1], null, 1, true);
			}
			
			GameObject musicBg = GameObject.Find("BackgroundMusic");
			if( musicBg != null){
				Destroy(musicBg.gameObject);
			}
			
			GameObject comicMu1 = GameObject.Find("ComicBattle");
			if(comicMu1 != null)
			{
				Destroy(comicMu1.gameObject);
			}
			GameObject comicMu2 = GameObject.Find("ComicLose");
			if(comicMu2 != null)
			{
				Destroy(comicMu2.gameObject);
			}
		}
		else if(type == SoundType.ComicBattle)
		{
			GameObject comicMu1 = GameObject.Find("ComicBattle");
			if(comicMu1 == null)
			{
				PlayAudioClip(musicClips[6], null, 1, true);
			}			
			
			GameObject battleMusic = GameObject.Find("BattleMusic");
			if(battleMusic != null){
				Destroy(battleMusic.gameObject);
			}
			
			GameObject musicBg = GameObject.Find("BackgroundMusic");
			if( musicBg != null){
				Destroy(musicBg.gameObject);
			}
			
			GameObject comicMu2 = GameObject.Find("ComicLose");
			if(comicMu2 != null)
			{
				Destroy(comicMu2.gameObject);
			}
			
		}
		else if(type == SoundType.ComicLose)
		{
			GameObject comicMu2 = GameObject.Find("ComicLose");
			if(comicMu2 == null)
			{
				PlayAudioClip(musicClips[7], null, 1, true);
			}			
			
			GameObject battleMusic = GameObject.Find("BattleMusic");
			if(battleMusic != null){
				Destroy(battleMusic.gameObject);
			}
			
			GameObject musicBg = GameObject.Find("BackgroundMusic");
			if( musicBg != null){
				Destroy(musicBg.gameObject);
			}
			
			GameObject comicMu1 = GameObject.Find("ComicBattle");
			if(comicMu1 != null)
			{
				Destroy(comicMu1.gameObject);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(startLoop && mainAudio != null)		//  load loop music
		{
			// Restarts the clip loopNum-1 times. For example, loopNum 3 restarts it at count 0 and
			// count 1, then stops at count 2. A loopNum below 1 restarts it forever.
			if(loopNum >= 1)
			{
				if(count < loopNum - 1)
				{
					if(t < mainAudio.clip.length + loopDelay)		
					{
						// Volume rises linearly over the first 2 s and falls over the last 2 s.
						// For a 10 s clip, t = 1 and t = 9 both give half of initVolume.
						if(t < 2)
						{
							mainAudio.volume = initVolume * (t / 2);
						}
						else if(t > mainAudio.clip.length - 2)
						{
							mainAudio.volume = initVolume * ((mainAudio.clip.length - t) / 2);
						}
						else
						{
							mainAudio.volume = initVolume;
						}
						t += Time.deltaTime;
					}
					else
					{
						// Replays once t passes the clip length plus loopDelay, so loopDelay is
						// silence between plays.
						mainAudio.Play();
						t = 0;
						count ++;
					}
				}
			}
			else
			{
				if(t < mainAudio.clip.length + loopDelay)	
				{
					if(t < 2)
					{
						mainAudio.volume = initVolume * (t / 2);
					}
					else if(t > mainAudio.clip.length - 2)
					{
						mainAudio.volume = initVolume * ((mainAudio.clip.length - t) / 2);
					}
					else
					{
						mainAudio.volume = initVolume;
					}
					t += Time.deltaTime;
				}
				else
				{
					mainAudio.Play();
					t = 0;
				}
			}
		}
	}
}
