/*
 * Plays a short warning animation by swapping the names of two sprites, noise and monster, on a
 * timer, then destroys itself. Start runs as a coroutine; steps wait 0.1 s each except two 0.2 s
 * waits, about 1.8 s in all. The lists need at least three noise names and four monster names,
 * since indices up to 2 and 3 are read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarningUI : MonoBehaviour {
	public UISprite noise;
	public UISprite monster;
	
	public List<string> spriteNameNoise = new List<string>();
	public List<string> spriteNameMonster = new List<string>();
	
	IEnumerator Start () {
		UpdateSprite(noise, spriteNameNoise[0]);
		UpdateSprite(monster, spriteNameMonster[0]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[1]);
		UpdateSprite(monster, spriteNameMonster[1]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[2]);
		UpdateSprite(monster, spriteNameMonster[2]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[0]);
		// The monster sprite is hidden for this step; the next call without hide shows it again.
		UpdateSprite(monster, spriteNameMonster[0], true);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[1]);
		UpdateSprite(monster, spriteNameMonster[3]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[2]);
		UpdateSprite(monster, spriteNameMonster[0]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[0]);
		UpdateSprite(monster, spriteNameMonster[1]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[1]);
		UpdateSprite(monster, spriteNameMonster[3]);
		
		yield return new WaitForSeconds(0.2f);
		UpdateSprite(noise, spriteNameNoise[2]);
		UpdateSprite(monster, spriteNameMonster[0]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[0]);
		UpdateSprite(monster, spriteNameMonster[1]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[1]);
		UpdateSprite(monster, spriteNameMonster[2]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[2]);
		UpdateSprite(monster, spriteNameMonster[0], true);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[0]);
		UpdateSprite(monster, spriteNameMonster[3]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[1]);
		UpdateSprite(monster, spriteNameMonster[0]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[2]);
		UpdateSprite(monster, spriteNameMonster[1]);
		
		yield return new WaitForSeconds(0.1f);
		UpdateSprite(noise, spriteNameNoise[0]);
		UpdateSprite(monster, spriteNameMonster[3]);
		
		yield return new WaitForSeconds(0.2f);
		// Removes the whole warning object after the last frame.
		Destroy(gameObject);
				
		yield break;
	}
	
	/// <summary>
	/// Hiding always disables the sprite, showing enables it only if it was off, and the name is
	/// set either way.
	/// </summary>
	void UpdateSprite(UISprite target, string name, bool hide = false) {
		if (hide) {
			target.enabled = false;
		} else {
			if (!target.enabled) {
				target.enabled = true;
			}
		}
		target.spriteName = name;
	}
}
