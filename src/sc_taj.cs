/*
 * Hides the assigned particle object whenever Reset is called.
 */
using UnityEngine;

public class sc_taj : MonoBehaviour 
{
    public GameObject particle;

    public void Reset()
    {
        particle.SetActive(false);
    }

}
