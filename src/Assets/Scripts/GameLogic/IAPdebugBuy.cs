/*
 * Drives one purchase request from start to result. Init stores the product, tips and flag and
 * must run before Start. Start's coroutine strips a fixed prefix from the product id, calls the
 * buy routine, and waits for a result set through CallPurchaseResult or CallPurchaseResultCancel.
 * It then reports cancel, success or failure to IAPagent, closes the wait indicator and destroys
 * itself. The S and F keys send fixed code strings to a scene object found by name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class IAPdebugBuy : MonoBehaviour
{
    public static IAPdebugBuy Instance;
    bool isTestBuySuccess =true;

    string purchaseProduct;
    string		pay_tips;
    bool isMoneyShort;

    public GameObject WaitIndicatorObj;

    public void Init(string purchaseProductId,string tips,bool isMoneyShort)
    {
        Instance =this;
        this.purchaseProduct=purchaseProductId;
        this.pay_tips=tips;
        this.isMoneyShort=isMoneyShort;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        StartCoroutine("DoDebugBuyAction",pay_tips);

        if(IAPagent.canStationary)
            WaitIndicator.Show(false);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.S))
        {
            GameObject.Find("MMSDK").SendMessage("paycode","0|");
        }
        if(Input.GetKeyDown(KeyCode.F))
        {
            GameObject.Find("MMSDK").SendMessage("paycode","1|");
        }

    }

    bool HasReturnedResult;
    bool ReturnPurchaseResult;
    bool isPayCancel;
    public void CallPurchaseResult(bool result)
    {
        HasReturnedResult=true;
        ReturnPurchaseResult=result;
        isPayCancel=false;
    }

    public void CallPurchaseResultCancel()
    {
        HasReturnedResult=true;
        isPayCancel=true;
    }

    IEnumerator DoDebugBuyAction(string tips)
    {
        purchaseProduct = purchaseProduct.Replace("com.zalrizo.tinytroopers2.",string.Empty);
        try
        {
            MM.Buy(purchaseProduct,tips,isMoneyShort);
            timer = Time.realtimeSinceStartup;
        }catch(Exception e)
        {
            Debug.LogError(e);
        }
        // Waits for a result and for at least one real second after the buy call, measured in
        // realtime, which time scale does not affect. If the call threw, timer stays at zero.
        while(!HasReturnedResult||(Time.realtimeSinceStartup-timer<1.0f))
            yield return 0;

        if(isPayCancel)
            IAPagent.purchaseCancelled();
        else if(ReturnPurchaseResult)
            IAPagent.PurchaseSuccessful();
        else
            IAPagent.purchaseFailed();


        FinishPurchase();
        yield break;
    }

    float timer;

    void FinishPurchase()
    {
        WaitIndicator.Close();
        Destroy(gameObject);
    }
}
