/*
 * Qlock18 is a Gun subclass that adds nothing of its own.
 */
using UnityEngine;

public class Qlock18 : Gun
{
}
