/*
 * NP5 is a Gun subclass that adds nothing of its own.
 */
using UnityEngine;

public class NP5 : Gun {
}
