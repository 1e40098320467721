using UnityEngine;
using System.Collections;

/// <summary>
/// manage rays when more speed
/// </summary>
public class sc_more_speed : MonoBehaviour 
{
    /// <summary>
    /// rays group of effect element
    /// </summary>
    public GameObject rays;
    
    /// <summary>
    /// where the rays are when visible
    /// </summary>
    Vector3 rayInitialPosition;

    /// <summary>
    /// where to hide effect element
    /// </summary>
    Vector3 oblio;

    /// <summary>
    /// record position and hide effect element
    /// </summary>
    void Awake()
    {
        // Hidden by moving far off screen instead of deactivating, so the rays are never
        // SetActive(false).
        oblio = new Vector3(-1000f, -2000f);
        rayInitialPosition = rays.transform.localPosition;
        rays.transform.localPosition = oblio;
    }

    /// <summary>
    /// show the rays for a while
    /// </summary>
    public void Raggi()
    {
        // demand to coroutine; a call within 0.3 s starts the time again
        StopAllCoroutines();
        StartCoroutine(IRaggi());
    }

    /// <summary>
    /// show the rays for a while
    /// </summary>
    IEnumerator IRaggi()
    {       
        rays.transform.localPosition = rayInitialPosition;
        yield return new WaitForSeconds(0.3f);
        rays.transform.localPosition = oblio;
    }   

    /// <summary>
    /// hide the rays immediatly
    /// </summary>
    public void HideRays()
    {
        rays.transform.localPosition = oblio;
    }
}
