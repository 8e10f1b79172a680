/*
 * Test helpers. Each call points Console output at a fresh writer, runs the program's boot or
 * commands in this process and returns the printed text. Start clears preferences, the network and
 * two static flags before booting, so one test's state does not carry into the next. Parallel runs
 * are turned off because Console and these statics are shared. Screen and Count look only at the
 * last "scene " block. Manager, Text and Card reach into the live scene objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the console start in this process, as a new start each time, and returns what it prints.
/// </summary>
static class Play
{
    public static string Start()
    {
        PlayerPrefs.DeleteAll();
        PhotonNetwork.Disconnect();
        Test.Room = false;
        NetworkManager.Turn = false;
        return Output(Program.Boot);
    }

    /// <summary>
    /// Room in the menu, then the wait for the deal: seat 1, this player, leads.
    /// </summary>
    public static string Game()
    {
        Start();
        return Run("wait 1", "Menu Room_Click", "wait 3");
    }

    public static string Run(params string[] commands)
    {
        // All commands run in order inside one capture.
        return Output(() => Array.ForEach(commands, Program.Command));
    }

    static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        // The writer stays set until the next call replaces it.
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    public static string Screen(string output)
    {
        // If no "scene " was printed, LastIndexOf gives -1 and Substring throws
        // ArgumentOutOfRangeException.
        return output.Substring(output.LastIndexOf("scene "));
    }

    public static int Count(string output, string pattern)
    {
        // Multiline lets ^ match at the start of each line.
        return Regex.Matches(Screen(output), pattern, RegexOptions.Multiline).Count;
    }

    public static T Manager<T>()
    {
        return GameObject.Find("_Game_Manager").GetComponent<T>();
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static GameObject Card(string name)
    {
        // Clones the resource with the given card name at the origin.
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(name), Vector3.zero, Quaternion.identity);
    }

    public static int Points()
    {
        int points = 0;
        // The total is set only in the success callback. If the error callback runs, 0 is
        // returned.
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), result => points = result.VirtualCurrency.Values.Sum(), error => { });
        return points;
    }
}
