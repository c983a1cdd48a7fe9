/*
 * Holds a hit-point pool that OnDamage reduces, sends hit, death or headshot signals through
 * SignalSender fields, and can regenerate over time. The component stays disabled until damage
 * enables it, and OnEnable then starts a loop. Once per second, the loop adds regenerateSpeed if
 * more than three seconds have passed since the last hit. The loop disables the component again
 * when health reaches maxHealth or the owner dies.
 */
using UnityEngine;
using System.Collections;

public class Health : MonoBehaviour
{
    public float maxHealth;

    public float health;

    public bool regenerate;

    public float regenerateSpeed = 0.1f;

    public bool invicible;

    public bool dead;

    private float lastDamageTime;

    public SignalSender hitSignals;
    public SignalSender deathSignals;
    public SignalSender headshotSignals;

    void Awake()
    {
        // Starting disabled means regeneration only begins after the first damage, and health
        // starts full.
        enabled = false;
        health = maxHealth;
    }

    void OnEnable()
    {
        if (!regenerate) return;
        // This runs each time damage re-enables the component; a loop still waiting out its last
        // tick is stopped first, so only one regenerates.
        StopAllCoroutines();
        StartCoroutine(Regenerate());
    }

    IEnumerator Regenerate()
    {
        if (regenerateSpeed > 0)
        {
            // The loop ends when full health or death sets enabled to false.
            while (enabled)
            {
                if (Time.time > lastDamageTime + 3f)
                {
                    health += regenerateSpeed;

                    if (maxHealth <= health)
                    {
                        health = maxHealth;
                        enabled = false;
                    }
                }
                yield return new WaitForSeconds(1f);
            }
        }
    }

    public void OnDamage(float amount, bool headshot = false)
    {
        Debug.Log("OnDamage : " + amount);
        if (invicible) return;
        if (dead) return;

        health -= amount;

        hitSignals.SendSignals(this);

        lastDamageTime = Time.time;

        // Enabling calls OnEnable only if the component was disabled. In either case healing
        // resumes only after Time.time passes lastDamageTime plus 3, so a hit at 10 delays healing
        // until after 13.
        if (regenerateSpeed > 0)
        {
            enabled = true;            
        }

        if (health <= 0) 
        {
            // Health is clamped to zero and dead is set, so later OnDamage calls return early and
            // only one of the headshot or death signals ever fires.
            health = 0;
            dead = true;
            enabled = false;

            if (headshot)
            {
                headshotSignals.SendSignals(this);
            }
            else
            {
                deathSignals.SendSignals(this);
            }
        }
    }
}
