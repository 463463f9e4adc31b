/*
 * On start, iTween scales the object toward a uniform 0.6 over one second with sine easing and
 * ping-pongs back, giving a slow endless pulse.
 */
using UnityEngine;
using System.Collections;

public class ScalePlane : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ScalAnimItween(0.6f);
	}


	void Update () {
	}

    private void ScalAnimItween(float s)
    {
        Hashtable hash = new Hashtable( );
        hash.Add("easeType", iTween.EaseType.easeInOutSine);
        hash.Add("time", (float) 1);
        hash.Add("looptype", "pingPong");
        hash.Add("scale", new Vector3(s, s, s));
        iTween.ScaleTo(gameObject, hash);
    }
}
