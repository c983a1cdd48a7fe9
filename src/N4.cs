/*
 * N4 is a Gun subclass that adds nothing of its own.
 */
using UnityEngine;

public class N4 : Gun
{
}
