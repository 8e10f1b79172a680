// Stand-in for PlayFab, the game's backend, not rebuilt: one player's virtual currencies kept in memory.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    public class GetUserInventoryRequest
    {
    }

    public class GetUserInventoryResult
    {
        public Dictionary<string, int> VirtualCurrency;
    }

    public class AddUserVirtualCurrencyRequest
    {
        public string VirtualCurrency;
        public int Amount;
    }

    public class ModifyUserVirtualCurrencyResult
    {
    }
}

namespace PlayFab
{
    public class PlayFabError
    {
    }

    public static class PlayFabClientAPI
    {
        static Dictionary<string, int> currencies = new Dictionary<string, int>();

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            resultCallback(new GetUserInventoryResult { VirtualCurrency = new Dictionary<string, int>(currencies) });
        }

        /// <summary>
        /// Runs the result callback at once and never the error one; PlayFab answers later, over
        /// the network.
        /// </summary>
        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            currencies.TryGetValue(request.VirtualCurrency, out int balance);
            currencies[request.VirtualCurrency] = balance + request.Amount;
            resultCallback(new ModifyUserVirtualCurrencyResult());
        }
    }
}
