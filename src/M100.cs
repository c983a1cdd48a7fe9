/*
 * M100 is a Gun subclass that adds nothing of its own.
 */
using UnityEngine;

public class M100 : Gun
{
}
