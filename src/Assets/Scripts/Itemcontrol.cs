using UnityEngine;

/// <summary>
/// Only holds object references assigned in the Inspector; Start and Update do nothing.
/// </summary>
public class Itemcontrol : MonoBehaviour {
    public GameObject CurrData;
    public GameObject TarData;
    public GameObject Progressbar;
    public GameObject MaxElePar;

	// Use this for initialization
	void Start () {
     
	}
	
	// Update is called once per frame
	void Update () {

	}

   
}
