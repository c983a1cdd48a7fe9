/*
 * Declares the abstract base that monster types extend: shared public state, stats, animation
 * names and sound clips, plus the abstract hooks that the subclasses' own AI loops call for each
 * state. RequireComponent adds an AudioSource to any object carrying a subclass.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

[RequireComponent(typeof(AudioSource))]
public abstract class Monster : MonoBehaviour
{
    public MonsterState monsterState;
    public MonsterData monsterData;
    public MonsterAnimations monsterAnimations;
    public MonsterSoundFX monsterSoundFX;
    
    [HideInInspector]
    public bool actionMode;
    [HideInInspector]
    public bool alreadyFind;
        
    public abstract void SetTargets(System.Collections.Generic.List<Transform> targets);
    protected abstract void Initialize ();
    protected abstract void Spawn ();
    protected abstract void Idle ();
    protected abstract void Patrol ();
    protected abstract void Chase ();
    protected abstract void Attack ();
    protected abstract void Death ();

    /// <summary>
    /// Subclasses dispatch on these values every frame; Death is set by TakeDamage and left
    /// untouched by the periodic state check.
    /// </summary>
    public enum MonsterState
    {
        Idle = 0,
        Patrol = 1,
        Chase = 2,
        Attack = 3,
        Death = 4,
    }

    [System.Serializable]
    public class MonsterData
    {
        /// <summary>
        /// Obscured types from the anti-cheat library keep values in memory in an altered form and
        /// convert to int or float on use, as in the (float) cast before damage is sent.
        /// </summary>
        public ObscuredInt exp;
        ObscuredFloat maxHealth;
        public ObscuredFloat health;
        public ObscuredFloat damage;
        public ObscuredInt gold;
    }

    [System.Serializable]
    public class MonsterAnimations
    {
        public string spawn;
        public string idle;
        public string walk;
        public string run;
        public string attack;
        public string death;
        /// <summary>
        /// Names passed to Animation.CrossFade; headshot replaces death when the killing hit is to
        /// the head.
        /// </summary>
        public string headshot;
    }

    [System.Serializable]
    public class MonsterSoundFX
    {
        public AudioSource audio;
        public AudioClip attack;
        public AudioClip death;
    }
}
