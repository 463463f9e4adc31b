/*
 * Shows or hides four gift-pack icons by ownership and pulses three of them. Start sets the static
 * Instance and calls reset; Refresh lets other code rerun reset, doing nothing until Start has
 * run.
 */
using UnityEngine;

public class SpecialPresentManager : MonoBehaviour {
    public static SpecialPresentManager Instance;
    public GameObject SpecialPresent;
    public GameObject RookiePack;
    public GameObject ValuePack;
    public GameObject FuliPack;
    public AnimationCurve curve;
    public AnimationCurve curve1;
    public AnimationCurve curve2;
	// Use this for initialization
	void Start () {
        Instance = this;
        reset();
	}
	
	// Update is called once per frame
	void Update () {
        // Each curve is sampled at Time.time shifted by 0, 0.5 and 1 second, staggering the
        // pulses; FuliPack is not scaled.
        SpecialPresent.transform.localScale = Vector3.one * curve.Evaluate((Time.time ));
        RookiePack.transform.localScale = Vector3.one * curve1.Evaluate((Time.time - 0.5f) );
        ValuePack.transform.localScale = Vector3.one * curve2.Evaluate((Time.time - 1.0f));
	}

    public static void Refresh()
    {
        if (Instance != null)
        {
            Instance.reset();
        }
    }
    public void reset()
    {
        FuliPack.SetActive(false);
        SpecialPresent.SetActive(false);
        RookiePack.SetActive(false);
        ValuePack.SetActive(false);
        // FuliPack needs both not owned and MenuProperties.bShowFuli; RookiePack and ValuePack are
        // always shown.
        if (!PlayerInventory.DoesPlayerHave(ItemBase.ItemName.FuliPack) && MenuProperties.bShowFuli)
        {
            FuliPack.SetActive(true);
        }
        if (!PlayerInventory.DoesPlayerHave(ItemBase.ItemName.SpecialPresent))
        {
            SpecialPresent.SetActive(true);
        }
        
        RookiePack.SetActive(true);
        ValuePack.SetActive(true);
    }
}
