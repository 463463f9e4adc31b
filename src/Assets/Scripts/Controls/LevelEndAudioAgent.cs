/*
 * Plays a persistent end-of-level track at the music-setting volume. It fades the track out
 * quickly and destroys its object when the clip is within two seconds of its end, on a later scene
 * load, or on request. The isKilled flag lets only the first of these triggers start the fade.
 */
using UnityEngine;
using System.Collections;

public class LevelEndAudioAgent : MonoBehaviour {
	
	private AudioSource endMusic;
	private float defaultVolume = 0f;
	
	public float fadeTime = 4f;
	public float fadeTimeFast = 1f;
	
	private int levelChangeCount = 0;
	
	private bool isKilled = false;

	void Awake ()
	{
		DontDestroyOnLoad(this);
	}
	
	void Start ()
	{
		endMusic = GetComponent<AudioSource>();
		defaultVolume = endMusic.volume * GameSettings.audioMusicVolume;
		audio.volume = defaultVolume;
		
		// Starting in the boot camp scene counts as one load already, so the next load ends the
		// music; elsewhere the second load does.
		if (Application.loadedLevelName == GameSettings.bootCampSceneName)
			levelChangeCount++;
	}
	
	void OnLevelWasLoaded(int level)
	{
		levelChangeCount++;

		if (!isKilled && levelChangeCount > 1)
		{
			isKilled = true;
			StartCoroutine(FadeAudioOutAndDestroy(fadeTimeFast));
		}
	}
	
	void Update ()
	{
		if (!isKilled && endMusic.time + 2 > endMusic.clip.length)
		{
			isKilled = true;
			StartCoroutine(FadeAudioOutAndDestroy(fadeTimeFast));				
		}
	}
	
	public void DestroyLevelEndAudio()
	{
		if (!isKilled)
		{
			isKilled = true;
			StartCoroutine(FadeAudioOutAndDestroy(fadeTimeFast));
		}
	}
	
	private System.Collections.IEnumerator FadeAudioOutAndDestroy(float timer)
    {
 		float start = defaultVolume;
        float end = 0f;
        float i = 0f;
        float step = 1f/timer;
        
        while (i <= 1f)
        {
            i += step * Time.deltaTime;
            endMusic.volume = Mathf.Lerp (start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }

		Destroy(gameObject);		
	}
}
