using UnityEngine;

public class JalvovikSplashLogic: MonoBehaviour
{
	public GameObject animatedGO;
	public GameObject dotAnimatedGameObject;
	
	private float delay = 0.1f;
	private bool skipActivated = false;
	
	public AudioSource audioEffect;

	void Awake()
	{
	}

    void Start()
    {
        if (MM.useTalkingdata())
        {
            if (CreakPro.IsCreakVer())
            {
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", MM.getAppid() + "Creak");
                Debug.Log("XXXXXXX U3D 判断出是破解版");
            }
            else
            {
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", MM.getAppid());
                Debug.Log("XXXXXXX U3D 判断出是正常版本");
            }
            Debug.Log("TalkingDataGA");
            TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        }

        GameObject mm_go = GameObject.Find("MMSDK");
        if (!(mm_go))
        {
            mm_go = new GameObject("MMSDK");
            mm_go.AddComponent<MMSDK>();
        }

        MM.sendMessage(MM.MSG_ID_GetStartItemNum, string.Empty);
    }

	void Update()
	{
		if (Time.timeSinceLevelLoad > .5f)
		{
			if (Input.touchCount > 0 || Input.anyKey)
			{
				SkipToNext(delay);
			}	
		}

		if (!animatedGO.animation.isPlaying)
		{
			SkipToNext(0);
		}
	}

	private void SkipToNext(float delay)
	{
		if( skipActivated == true ) return;
		skipActivated = true;
		
		if (animatedGO.animation != null)
		{
			animatedGO.animation.Stop();
			
			if (animatedGO.transform.parent != null && animatedGO.transform.parent.animation != null)
			{
				animatedGO.transform.parent.animation.Stop();
			} 
		}

		if (dotAnimatedGameObject != null && dotAnimatedGameObject.animation != null)
		{
			dotAnimatedGameObject.animation.Stop();
					
			for (int i = 0; i < dotAnimatedGameObject.transform.GetChildCount(); i++)
			{
				if (dotAnimatedGameObject.transform.GetChild(i).animation != null)
					dotAnimatedGameObject.transform.GetChild(i).animation.Stop();
						
				if (dotAnimatedGameObject.transform.GetChild(i).transform.particleSystem != null)
					dotAnimatedGameObject.transform.GetChild(i).transform.particleSystem.Stop();
			}
		}

		if (delay > 0)
		{
			InvokeRepeating("FadeAudio", 0, Time.fixedDeltaTime);
			StartCoroutine(WaitToSkip(delay));
		} 
		else
		{
			Skip();	
		}
	}
	
	private System.Collections.IEnumerator WaitToSkip(float seconds)
	{
		yield return new WaitForSeconds(seconds);

		Skip();
	}
	
	private void Skip()
	{
		audioEffect.Stop();

		GameObject.FindGameObjectWithTag("LevelLoader").GetComponent<LevelLoad>().LoadAs2D(GameSettings.mainMenuSceneName);
	}
	
	private void FadeAudio()
	{
		audioEffect.volume -= 1f/(delay/Time.fixedDeltaTime); // sets volume down to zero over delay parameter
	}
}
