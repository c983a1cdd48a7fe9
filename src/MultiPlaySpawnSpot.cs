/*
 * Holds a public team number on a scene object, with no other data or behaviour.
 */
using UnityEngine;

public class MultiPlaySpawnSpot : MonoBehaviour 
{
    public int teamId;
}
