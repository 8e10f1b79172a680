/*
 * Holds a card object's type and number bytes, set in Scenes.
 */
using UnityEngine;

public class CardIdetity : MonoBehaviour
{
    public byte CardType;
    public byte CardNumber;
}
