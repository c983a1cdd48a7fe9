/*
 * MZi is a Gun subclass that adds nothing of its own.
 */
using UnityEngine;

public class MZi : Gun
{
}
