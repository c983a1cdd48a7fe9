/*
 * S2000 is a Gun subclass that adds nothing of its own.
 */
using UnityEngine;

public class S2000 : Gun
{
}
