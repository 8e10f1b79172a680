/*
 * Holds one byte, KozByte, which Scenes sets to 4.
 */
using UnityEngine;

public class KozManager : MonoBehaviour
{
    public byte KozByte;
}
