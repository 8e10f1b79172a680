/*
 * Adds amount to the player's KR virtual currency through PlayFab and, on success, has the Info
 * object's InfoManager run GetKr.
 */
using UnityEngine;
using PlayFab.ClientModels;
using PlayFab;

public class RewardManager : MonoBehaviour
{
    public void AddKr(int amount)
    {
        AddUserVirtualCurrencyRequest request = new AddUserVirtualCurrencyRequest();
        request.VirtualCurrency = "KR";
        request.Amount = amount;
        PlayFabClientAPI.AddUserVirtualCurrency(request, (result) =>
        {
            GameObject.Find("Info").GetComponent<InfoManager>().GetKr();
        }, (error) =>
        {

        });
    }
}
