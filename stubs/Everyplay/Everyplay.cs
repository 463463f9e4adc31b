// Stand-in for the Everyplay SDK (old API with SharedInstance): a remote recording service, so each call is only logged.
using UnityEngine;

public class Everyplay
{
	static Everyplay instance;

	public static Everyplay SharedInstance { get { return instance ?? (instance = new Everyplay()); } }

	public void PlayLastRecording() { Debug.Log("Everyplay.PlayLastRecording()"); }
}
