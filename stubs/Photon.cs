// Stand-in for Photon PUN, the game's server, not rebuilt: one client alone on its server. It connects to
// the lobby, finds no room to join, makes a room of its own as master client, and runs the RPCs that reach
// this client at once.
using System;
using System.Linq;
using UnityEngine;

public enum PhotonTargets { All, Others }

public enum CustomAuthenticationType { Facebook }

public class PunRPC : Attribute
{
}

public class AuthenticationValues
{
    public CustomAuthenticationType AuthType;
}

public class PhotonPlayer
{
    public int ID;

    public static PhotonPlayer Find(int ID)
    {
        return PhotonNetwork.playerList.FirstOrDefault(p => p.ID == ID);
    }
}

public static class PhotonNetwork
{
    static bool inRoom;
    public static bool connected;
    public static float BackgroundTimeout;
    public static AuthenticationValues AuthValues;
    public static PhotonPlayer player = new PhotonPlayer { ID = 1 };

    public static bool isMasterClient { get { return inRoom; } }

    public static PhotonPlayer masterClient { get { return inRoom ? player : null; } }

    public static PhotonPlayer[] playerList { get { return inRoom ? new[] { player } : new PhotonPlayer[0]; } }

    public static int countOfPlayers { get { return connected ? 1 : 0; } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        connected = true;
        PlayerLoop.Broadcast("OnJoinedLobby");
        return true;
    }

    public static bool JoinRandomRoom()
    {
        // Always fails in this stub, unlike PUN, which joins an open room when one exists.
        PlayerLoop.Broadcast("OnPhotonRandomJoinFailed");
        return true;
    }

    public static bool CreateRoom(string roomName)
    {
        inRoom = true;
        PlayerLoop.Broadcast("OnJoinedRoom");
        return true;
    }

    /// <summary>
    /// The connection is lost.
    /// </summary>
    public static void Disconnect()
    {
        connected = inRoom = false;
        PlayerLoop.Broadcast("OnDisconnectedFromPhoton");
    }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // Others reaches nobody here; PUN sends it to every other client in the room.
        if (target == PhotonTargets.All)
        {
            Execute(methodName, parameters);
        }
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == PhotonNetwork.player)
        {
            Execute(methodName, parameters);
        }
    }

    void Execute(string methodName, object[] parameters)
    {
        if (!PlayerLoop.Send(gameObject, methodName, parameters, typeof(PunRPC)))
        {
            // Throws here, where PUN logs an error instead.
            throw new MissingMethodException(gameObject.name, methodName);
        }
    }
}

public static class PhotonExtensions
{
    public static PhotonView GetPhotonView(this GameObject gameObject)
    {
        return gameObject.GetComponent<PhotonView>();
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
