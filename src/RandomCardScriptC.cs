/*
 * Builds fanned layout slots of positions and rotations in Start, and deals a shuffled deck on the
 * master client. CardManager shuffles the 52 Cards in place and splits them into four hands of 13,
 * each sorted by object name. It sends a NewCards RPC on the _Game_Manager PhotonView and then one
 * ReceivedCards RPC per card to every client.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class RandomCardScriptC : MonoBehaviour {

    public Camera camera;
    /// <summary>
    /// Must hold 52 non-null cards, because CardManager reads indices 0 to 51 and sorts by name;
    /// shuffling reorders this array itself.
    /// </summary>
    public GameObject[] Cards = new GameObject[52];
    GameObject[] Scards = new GameObject[52];

    GameObject[] RandomScards1 = new GameObject[13];
    GameObject[] RandomScards2 = new GameObject[13];
    GameObject[] RandomScards3 = new GameObject[13];
    GameObject[] RandomScards4 = new GameObject[13];

    List<GameObject> SortedScards1 = new List<GameObject>();
    List<GameObject> SortedScards2 = new List<GameObject>();
    List<GameObject> SortedScards3 = new List<GameObject>();
    List<GameObject> SortedScards4 = new List<GameObject>();

    public List<Vector3> Uper_Cards_Even_POS = new List<Vector3>();
    public List<Vector3> Uper_Cards_Oneven_POS = new List<Vector3>();
    public List<Vector3> Lower_Cards_Even_POS = new List<Vector3>();
    public List<Vector3> Lower_Cards_Oneven_POS = new List<Vector3>();

    public List<Quaternion> Uper_Cards_Even_ROT = new List<Quaternion>();
    public List<Quaternion> Uper_Cards_Oneven_ROT = new List<Quaternion>();
    public List<Quaternion> Lower_Cards_Even_ROT = new List<Quaternion>();
    public List<Quaternion> Lower_Cards_Oneven_ROT = new List<Quaternion>();

    public void Start() { 
        
        float X_pos_Spawned_card = 0.15f;
        float Z_pos_Spawned_card = 10f;


        //Even
        for (int i = 0; i < 6; i++)
        {
            // Y follows a downward parabola that peaks at 0.25 for i = 2; i = 0 gives 0.25 -
            // 0.0032*4 = 0.2372. X and Z change after the Add, so slot 0 uses 0.15 and 10, and
            // slot k uses 0.29 + 0.14*(k-1) and 9.5 - 0.5*(k-1). Rotations run from 7.5 to -7.5 in
            // steps of 3.
            float Y_pos_Spawned_card = -0.0032f * ((i - 2) * (i - 2)) + 0.25f;

            Uper_Cards_Even_POS.Add(new Vector3(X_pos_Spawned_card, Y_pos_Spawned_card, Z_pos_Spawned_card));
            Uper_Cards_Even_ROT.Add(Quaternion.Euler(0, 0, 7.5f - i * 3));

            X_pos_Spawned_card = 0.29f + 0.14f * i;
            Z_pos_Spawned_card = 9.5f - 0.5f * i;
        }
        X_pos_Spawned_card = 0.15f;
        Z_pos_Spawned_card = 10f;
        //Oneven
        for (int i = 0; i < 5; i++)
        {
            // The five Y values are symmetric about i = 2 (0.23, 0.245, 0.25, 0.245, 0.23),
            // rotations run 6 to -6, and X runs 0.15, 0.325, 0.5, 0.675, 0.85.
            float Y_pos_Spawned_card = -0.005f * ((i - 2) * (i - 2)) + 0.25f;

            Uper_Cards_Oneven_POS.Add(new Vector3(X_pos_Spawned_card, Y_pos_Spawned_card, Z_pos_Spawned_card));
            Uper_Cards_Oneven_ROT.Add(Quaternion.Euler(0, 0, 6 - i * 3));

            X_pos_Spawned_card = 0.325f + 0.175f * i;
            Z_pos_Spawned_card = 9.5f - 0.5f * i;
        }
        X_pos_Spawned_card = 0.15f;
        Z_pos_Spawned_card = 5f;
        //Onderkant 1

        int u = 0;

        for (int i = 0; i < 7; i++)
        {
            u += 1;
            // u runs 1 to 7, so Y peaks at 0.15 in the fourth slot (0.13 at the ends) and rotation
            // goes from 9 down to -9; slot k gets X 0.15 + 0.11666667*k and Z 5 - 0.5*k.
            float Y_pos_Spawned_card = -0.0022222223f * ((u - 4) * (u - 4)) + 0.15f;
            Lower_Cards_Oneven_POS.Add(new Vector3(X_pos_Spawned_card, Y_pos_Spawned_card, Z_pos_Spawned_card));
            Lower_Cards_Oneven_ROT.Add(Quaternion.Euler(0, 0, 12 - u * 3));

            X_pos_Spawned_card = 0.15f + 0.11666667f * u;
            Z_pos_Spawned_card = 5f - 0.5f * u;
        }
        X_pos_Spawned_card = 0.15f;
        Z_pos_Spawned_card = 5f;
        //Onderkant 2

        for (int i = 0; i < 6; i++)
        {
            // A centre of 2.5 makes the six Y values symmetric, 0.13 at both ends; Z is 5 for slot
            // 0 and 4.5 - 0.5*(k-1) after that.
            float Y_pos_Spawned_card = -0.0032f * ((i - 2.5f) * (i - 2.5f)) + 0.15f;

            Lower_Cards_Even_POS.Add(new Vector3(X_pos_Spawned_card, Y_pos_Spawned_card, Z_pos_Spawned_card));
            Lower_Cards_Even_ROT.Add(Quaternion.Euler(0, 0, 7.5f - i * 3));

            X_pos_Spawned_card = 0.29f + 0.14f * i;
            Z_pos_Spawned_card = 4.5f - 0.5f * i;
        }

    }

    public void CardManager() {
        // Only the master deals; other clients get their hands solely through the RPCs below.
        if (NetworkManager.Master)
        {
            // Scards becomes the same array object as Cards, now shuffled.
            Scards = RandomizeArray(Cards);
            // Shuffled slots 0-12, 13-25, 26-38 and 39-51 become hands 1 to 4.
            for (int i = 0; i < 13; i++)
            {
                RandomScards1[i] = Scards[i];
                RandomScards2[i] = Scards[i + 13];
                RandomScards3[i] = Scards[i + 26];
                RandomScards4[i] = Scards[i + 39];
            }
            // Sorting compares names as strings, not card numbers, and every client receives each
            // hand already in this order.
            SortedScards1 = RandomScards1.OrderBy(go => go.name).ToList();
            SortedScards2 = RandomScards2.OrderBy(go => go.name).ToList();
            SortedScards3 = RandomScards3.OrderBy(go => go.name).ToList();
            SortedScards4 = RandomScards4.OrderBy(go => go.name).ToList();

            PhotonView photonView = GameObject.Find("_Game_Manager").GetPhotonView();

            // NewCards is sent before any card RPC.
            photonView.RPC("NewCards", PhotonTargets.All);

            for (int i = 0; i <13; i++)
            {
                // Each call carries the card name, a slot index from 0 to 12, the player value
                // from NetworkManager and a seat from 1 to 4; hands are interleaved by slot, 52
                // calls in all.
                photonView.RPC("ReceivedCards", PhotonTargets.All, SortedScards1[i].name, i, NetworkManager.Player1, 1);
                photonView.RPC("ReceivedCards", PhotonTargets.All, SortedScards2[i].name, i, NetworkManager.Player2, 2);
                photonView.RPC("ReceivedCards", PhotonTargets.All, SortedScards3[i].name, i, NetworkManager.Player3, 3);
                photonView.RPC("ReceivedCards", PhotonTargets.All, SortedScards4[i].name, i, NetworkManager.Player4, 4);
            }
        }
    }

    /// <summary>
    /// Fisher-Yates shuffle in place: each position from the end swaps with a random index up to
    /// and including itself, since integer Random.Range excludes its maximum; the same array is
    /// returned.
    /// </summary>
    private GameObject[] RandomizeArray(GameObject[] arr)
    {
        for(int i = arr.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);

            GameObject temp = arr[i];
            arr[i] = arr[j];
            arr[j] = temp;
        }
        return arr;
    }
}
