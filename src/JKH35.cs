/*
 * JKH35 is a Gun subclass that adds nothing of its own.
 */
using UnityEngine;

public class JKH35 : Gun
{
}
