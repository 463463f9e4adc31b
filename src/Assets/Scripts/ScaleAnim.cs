/*
 * On start, iTween scales the object toward a uniform 0.35 over 0.2 seconds with sine easing and
 * ping-pongs it back, so it pulses endlessly.
 */
using UnityEngine;
using System.Collections;

public class ScaleAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ScalAnimItween(0.35f);
	}


	void Update () {
	}

    private void ScalAnimItween(float s)
    {
        Hashtable hash = new Hashtable( );
        hash.Add("easeType", iTween.EaseType.easeInOutSine);
        hash.Add("time", (float) 0.2);
        hash.Add("looptype", "pingPong");
        hash.Add("scale", new Vector3(s, s, s));
        iTween.ScaleTo(gameObject, hash);
    }
}
