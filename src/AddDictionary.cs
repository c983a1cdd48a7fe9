/*
 * Delegate type for callbacks that take an array of strings and return nothing.
 */
using UnityEngine;

public delegate void AddDictionary( string[] str );	
