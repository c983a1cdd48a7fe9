/*
 * Checks the attached particle system every half second, including its children, and once none are
 * alive it deactivates or destroys the game object, depending on OnlyDeactivate.
 */
using System.Collections;
using UnityEngine;


[RequireComponent(typeof(ParticleSystem))]
public class AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    private void OnEnable()
    {
        // The coroutine is started by name on each enable, so a pooled object reused through
        // OnlyDeactivate is watched again.
        StartCoroutine("CheckIfAlive");
    }

    private IEnumerator CheckIfAlive ()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if(OnlyDeactivate)
                    gameObject.SetActive(false);
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }
}
