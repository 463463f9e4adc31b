/*
 * Handles the specialist screen: choosing a specialist, paying medals to rent or own it, and
 * equipping it. A shortfall in medals hands off to the ShopInventory auto-pay flow with this
 * method as the callback. A successful purchase employs the soldier and saves.
 */
using UnityEngine;

public class SpecialistsLogic : MonoBehaviour
{
    public PlayerPurchasedStuff.ItemType selectedItem = PlayerPurchasedStuff.ItemType.grenadier;
    public Groupstats groupstats;

    private static readonly int[] rentDays = { 1, 7, 30 };
    private readonly Vector3 slideOffset = new Vector3(0f, 200f, 0f);
    private readonly float slideTime = 0.5f;

    public static ItemBase.ItemName GetShopItem(PlayerPurchasedStuff.ItemType item)
    {
        switch (item)
        {
            case PlayerPurchasedStuff.ItemType.grenadier: return ItemBase.ItemName.GrenadierSoldier;
            case PlayerPurchasedStuff.ItemType.airborne: return ItemBase.ItemName.AirborneSoldier;
            case PlayerPurchasedStuff.ItemType.medic: return ItemBase.ItemName.MedicSoldier;
            case PlayerPurchasedStuff.ItemType.machineGunner: return ItemBase.ItemName.MachineGunnerSoldier;
            case PlayerPurchasedStuff.ItemType.flamer: return ItemBase.ItemName.FlamerSoldier;
            case PlayerPurchasedStuff.ItemType.deltaForce: return ItemBase.ItemName.DeltaForceSoldier;
            case PlayerPurchasedStuff.ItemType.gatlingGunner: return ItemBase.ItemName.GatlingGunnerSoldier;
            // Any other type maps to None.
            default: return ItemBase.ItemName.None;
        }
    }

    // rented (not yet expired) or owned forever
    public static bool IsSpecialistAvailable(PlayerPurchasedStuff.ItemType item)
    {
        SpecialistBuy.SpecialistData data;
        // Types missing from spDic, or not bought, count as unavailable.
        if (!SpecialData.GetInstance().spDic.TryGetValue(item, out data) || !data.isBuy)
            return false;
        return data.isForver || SpecialistBuy.GetTime(item) >= 0;
    }

    // sign-in reward: one day of the grenadier
    public static void UnLockSpecified()
    {
        SpecialData.GetInstance().BuySpecialDays(PlayerPurchasedStuff.ItemType.grenadier, 1);
    }

    public void SelectItem(PlayerPurchasedStuff.ItemType item, bool updateStats)
    {
        // Types not in spDic are ignored, so selectedItem always names a type spDic knows.
        if (!SpecialData.GetInstance().spDic.ContainsKey(item))
            return;
        selectedItem = item;
        if (updateStats && groupstats != null)
        {
            groupstats.selectedItem = item;
            groupstats.UpdateBars();
        }
    }

    // SpecialistBuy.dayIndex: 0 = 1 day, 1 = 7 days, 2 = 30 days, 3 = forever
    public void BuySelectedMedals()
    {
        SpecialistBuy.SpecialistData data = SpecialData.GetInstance().spDic[selectedItem];
        // Out-of-range values for dayIndex are clamped to 0–3.
        int index = Mathf.Clamp(SpecialistBuy.dayIndex, 0, 3);
        int[] prices = { data.oneDayPrice, data.sevenDayPrice, data.thirtyDayPrice, data.foreverDayPrice };
        // Does nothing once the specialist is owned forever.
        if (data.isForver)
            return;
        if (DogTags.GetDogTags() < prices[index])
        {
            // Passes the exact price so the medal package is chosen for this rental, not for the
            // item's shop price.
            ShopInventory.setRebuyItem(GetShopItem(selectedItem), this, "BuySelectedMedals", null, prices[index]);
            return;
        }
        DogTags.ReduceDogTags(prices[index]);
        if (index == 3)
            SpecialData.GetInstance().BuySpecialForever(selectedItem);
        else
            SpecialData.GetInstance().BuySpecialDays(selectedItem, rentDays[index]);
        // Clears any pending auto-pay once the purchase has gone through.
        ShopInventory.resetRebuy();
        EmploySoldier();
        SaveSystem.Save();
    }

    public void EmploySoldier()
    {
        // Clears the specialists first and then adds the selected one.
        PlayerPurchasedStuff.clearSpecialsts();
        PlayerPurchasedStuff.AddItem(selectedItem);
        if (SquadLogic.GetInstance() != null)
            SquadLogic.GetInstance().Update3DSoldiers();
    }

    public void UpdateSoldier()
    {
        // With a SquadLogic present, the specialist update goes through it; otherwise specialists
        // are cleared.
        if (SquadLogic.GetInstance() != null)
            SquadLogic.GetInstance().UndateSpecial();
        else
            PlayerPurchasedStuff.clearSpecialsts();
        SaveSystem.Save();
        SpecialistBuy.Save();
    }

    public void AnimateOut()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + slideOffset, "time", slideTime, "islocal", true));
        Destroy(gameObject, slideTime);
    }
}
