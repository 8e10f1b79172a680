/*
 * Start connects or, when already connected, goes straight to the lobby step, and a failed random
 * join falls back to creating a room. Only the master client seats players, after waiting
 * WaitForPlayers seconds. It writes the static Player1 to Player4, which GameManager reads and
 * overwrites as each card is dealt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Joins or opens a room, seats its players from seat 1 and has the master client deal. A seat value of
/// 0 means the computer plays it.
/// </summary>
public class NetworkManager : Photon.MonoBehaviour
{
    public static int Player1, Player2, Player3, Player4;
    public static bool Turn;
    /// <summary>
    /// Whether this client was master when it joined the room.
    /// </summary>
    public static bool Master;

    public float WaitForPlayers = 3;
    public List<PlayerInformation> Player = new List<PlayerInformation>();

    void Start()
    {
        if (!PhotonNetwork.connected)
        {
            PhotonNetwork.ConnectUsingSettings("v0.01");
        }
        else
        {
            // When already connected, no lobby callback comes, so the lobby step is called
            // directly.
            OnJoinedLobby();
        }
    }

    void OnJoinedLobby()
    {
        if (Test.Room)
        {
            PhotonNetwork.CreateRoom(null);
        }
        else
        {
            PhotonNetwork.JoinRandomRoom();
        }
    }

    void OnPhotonRandomJoinFailed()
    {
        PhotonNetwork.CreateRoom(null);
    }

    void OnJoinedRoom()
    {
        Master = PhotonNetwork.isMasterClient;
        if (Master)
        {
            StartCoroutine(SeatPlayers());
        }
    }

    IEnumerator SeatPlayers()
    {
        yield return new WaitForSeconds(WaitForPlayers);
        PhotonPlayer[] players = PhotonNetwork.playerList;
        // Seats start at 0, so with two players in the room Player3 and Player4 stay 0.
        int[] seats = new int[4];
        Player.Clear();
        // Players past the fourth get no seat.
        for (int i = 0; i < players.Length && i < 4; i++)
        {
            seats[i] = players[i].ID;
            Player.Add(new PlayerInformation(i + 1, players[i].ID));
        }
        Player1 = seats[0];
        Player2 = seats[1];
        Player3 = seats[2];
        Player4 = seats[3];
        GetComponent<RandomCardScriptC>().CardManager();
    }
}
