using UnityEngine;
using System.Collections;

/// <summary>
/// 声音系统控制
    /// </summary>
public class SoundControl : MonoBehaviour {
    /// <summary>
    /// The loopname.
    /// </summary>
    string loopname;
    /// <summary>
    /// The _is music playing.
    /// </summary>
    bool _isMusicPlaying;
    
    /// <summary>
    /// The _is sound playing.
    /// </summary>
    bool _isSoundPlaying;
    
    /// <summary>
    /// The _sound to switch.
    /// </summary>
    string _soundToSwitch = string.Empty;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake(){
		if(Config.bMusic == Config.OPEN)
          PlayMusic();
    }
	/// <summary>
	/// Plaies the music.
	/// </summary>
	public void PlayMusic()
    {
    	audio.Play();
        _isMusicPlaying = true;
	}
	/// <summary>
	/// Play the specified name.
	/// </summary>
	/// <param name="name">Name.</param>
	public void Play(string name)
	{
		if(Config.bAudio == Config.OPEN)
			audio.PlayOneShot(Resources.Load(name) as AudioClip);
	}
	
	/// <summary>
	/// Plaies the loop music.
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlayLoopMusic(string name)
    {
		// The clip and looping are assigned even when music is off. The clip is only started when
		// music is open.
		audio.clip = Resources.Load(name) as AudioClip;
    	audio.loop = true;
        if (Config.bMusic == Config.OPEN)
        {
            audio.Play();
            _isMusicPlaying = true;
            _isSoundPlaying = false;
        }
	}
	
	/// <summary>
	/// Plaies the loop.
	/// </summary>
	/// <param name="name">Name.</param>
	public void  PlayLoop(string name)
	{
		if(Config.bAudio == Config.OPEN)
		{
			audio.clip = Resources.Load(name) as AudioClip;
			audio.Play();
			audio.loop = true;
            _isMusicPlaying = false;
            _isSoundPlaying = true;
		}
	}
	
	/// <summary>
	/// Plaies the wait time.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="time">Time.</param>
	public void PlayWaitTime(string name,float time)
	{
		StartCoroutine(yieldPlay(time,name));
	}
	
	/// <summary>
	/// Stop this instance.
	/// </summary>
	public void Stop()
	{
		audio.Stop();
        _isSoundPlaying = false;
        _isMusicPlaying = false;
	}
	/// <summary>
	/// Stops the music.
	/// </summary>
	public void StopMusic()
	{
		// Music and looped sounds share one AudioSource. These flags keep StopMusic from cutting a
		// looped sound and StopSound from cutting music.
		if (_isMusicPlaying)
		{
			audio.Stop();
			_isMusicPlaying = false;
		}
	}
	
	/// <summary>
	/// Stops the sound.
	/// </summary>
	public void StopSound()
	{
        if (_isSoundPlaying)
        {
		    audio.Stop();
		    _isSoundPlaying = false;
        }
	}
    
    /// <summary>
    /// Yieldpl the play.
    /// </summary>
    /// <returns>The play.</returns>
    /// <param name="time">Time.</param>
    /// <param name="name">Name.</param>
    IEnumerator yieldPlay(float time,string name)
	{
		yield return new WaitForSeconds (time);
		// The audio setting is checked when the delay ends, not when the call is scheduled.
		Play(name);
	}
	
	//Sound音效
	/// <summary>
	/// Soundfades the out.
	/// </summary>
	public void SoundFadeOut()
	{
        // iTween calls OnStep with the interpolated volume each frame for 2 seconds.
        iTween.ValueTo (this.gameObject, iTween.Hash ("from", 1.0f, "to", 0.0f, "time",2,"onupdate","OnStep"));
	}
	
	/// <summary>
	/// Soundfades the in.
	/// </summary>
	public void SoundFadeIn()
	{
		
        iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "time",2,"onupdate","OnStep"));
	}
    
    /// <summary>
    /// Switchs the sound smoothly.
    /// </summary>
    /// <param name="sound">Sound.</param>
    public void SwitchSoundSmoothly(string sound)
        {
            _soundToSwitch = sound;
            // Fades out over 2 s, then OnFadeInEnd swaps the clip and fades back in over 2 s,
            // about 4 s in total.
            iTween.ValueTo (this.gameObject, iTween.Hash ("from", 1.0f, "to", 0.0f, "time",2,"onupdate","OnStep", "oncomplete", "OnFadeInEnd"));
        }
    
    /// <summary>
    /// Turns the off music smoothly.
    /// </summary>
    public void TurnOffMusicSmoothly()
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 2, "onupdate", "OnStep", "oncomplete", "OnVolumeZero"));
        }
	
	/// <summary>
	/// Raises the volume zero event.
	/// </summary>
	void OnVolumeZero()
    {
        // Volume is restored to 1 after stopping so that the next Play is audible. StopMusic does
        // nothing unless music was flagged as playing.
        audio.volume = 0;
        StopMusic();
        audio.volume = 1;
    }
	
	/// <summary>
	/// Raises the step event.
	/// </summary>
	/// <param name="volume">Volume.</param>
	void OnStep(float volume)
    {
        audio.volume = volume;
    }

    /// <summary>
    /// Raises the fade in end event.
    /// </summary>
    void OnFadeInEnd()
    {
        // Starts the new clip silent so the following fade-in does not begin with a jump.
        audio.volume = 0;
        PlayLoopMusic(_soundToSwitch);
        iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "time",2,"onupdate","OnStep"));
    }
}
