/*
 * Keeps one music source alive across scene loads and fades it in and out. After a one-frame wait,
 * it scales the source's inspector volume by the music setting and stores that as the fade target,
 * then fades in. A scene load fades the music out on the loading and credits scenes, and back in
 * on the main menu if it is not playing.
 */
using UnityEngine;
using System.Collections;

public class MenuMusicAgent : MonoBehaviour
{

    public float fadeTime = 4f;
    public float fadeTimeFaster = 1f;
    bool fadeOutNextLevel=false;
	bool fadeInNextLevel=false;

	float defaultVolume;
	float originalVolume;

	bool fading = false;
	
	private enum Fade {
		In = 0,
		Out = 1
	}
	
	void Awake () {
		DontDestroyOnLoad(this);
	}

	private System.Collections.IEnumerator FadeAudio (float timer, Fade fadeType)
    {
		// A fade requested while another runs waits here, so fades play one after another instead
		// of fighting over the volume.
		while (fading) {
			yield return null;
		}
		
		fading = true;

		float start = (fadeType==Fade.In)?0.0f:defaultVolume;
        float end = (fadeType==Fade.In)?defaultVolume:0.0f;
        float i = 0.0f;
        // With fadeTime 4, step is 0.25, so i reaches 1 after about four seconds of frame time.
        float step = 1.0f/timer;

		if (fadeType == Fade.In)
		{
			audio.volume = 0f;
			audio.Play();
		}
       
        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            audio.volume = Mathf.Lerp (start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
        
        if(fadeType == Fade.Out)
        {
            audio.Pause();   
        }
		
		fading = false;
	}

	public void FadeOut()
	{
		StartCoroutine(FadeAudio(fadeTime, Fade.Out));
	}
    
    void OnLevelWasLoaded (int level)
    {
        string currentLevel = Application.loadedLevelName;

        if (currentLevel == "LevelLoadingScene" || currentLevel == "Credits")
        {
            StartCoroutine(FadeAudio(fadeTime, Fade.Out));	
        } 
		else if (currentLevel == GameSettings.mainMenuSceneName && !audio.isPlaying)
		{
			StartCoroutine(FadeAudio(fadeTime, Fade.In));	
		}
    }

	void Start()
	{
		StartCoroutine(WaitToStart());
	}
	
	private System.Collections.IEnumerator WaitToStart()
	{
		// wait for one frame so that the AudioListener initialisation & GameSetting.audioMusicVolume are done
		yield return new WaitForFixedUpdate();
		
		originalVolume = audio.volume;
        audio.volume *= GameSettings.audioMusicVolume;
        
        defaultVolume = audio.volume;		
		StartCoroutine(FadeAudio(fadeTime, Fade.In));
	}
 
	public void UpdateMusicVolume()
	{
		// This recomputes from originalVolume so repeated calls do not compound: 0.8 at setting
		// 0.5 gives 0.4 every time.
		audio.volume = originalVolume * GameSettings.audioMusicVolume;
        defaultVolume = audio.volume;
	}
}
