/*
 * Serializable struct for one entry: a package string, an icon and an integer reward, followed by
 * one text string for each short language-code field.
 */
using UnityEngine;

[System.Serializable]
public struct CPIContent{
	public string package;
	public string icon;
	public int reward;
	public string ko;
	public string en;
	public string ja;
	public string cs;
	public string ct;
	public string de;
	public string it;
	public string es;
	public string fr;
	public string id;
	public string pt;
	public string vi;
	public string tr;
	public string th;
	public string hi;
	public string ru;
}
