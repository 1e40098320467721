using UnityEngine;

/// <summary>
/// Scipt to choose and manage the zombie in the game
/// </summary>
public class sc_zombie_manager : MonoBehaviour 
{
    /// <summary>
    /// the zombie objects to choose from
    /// </summary>
    public GameObject[] zombieType;

    /// <summary>
    /// variable to reset the zombie animation without deactivating
    /// </summary>
    int lastZombie;

    /// <summary>
    /// variable to randomly select the (active) zombie
    /// </summary>
    int zombieActive;

    /// <summary>
    /// array of the zombie sounds
    /// </summary>
    public AudioClip[] zombieScream;

    /// <summary>
    /// quick resource
    /// </summary>
    Animation[] animationDegliZombie;


    /// <summary>
    /// initialize and choices the zombie
    /// </summary>
    void Awake()
    {
        // riempie la variable e spegne le animazioni
        animationDegliZombie = new Animation[zombieType.Length];
        // Every zombie starts inactive with its animation stopped; all entries need an Animation
        // component.
        for (int n = 0; n < zombieType.Length; ++n)
        {
            animationDegliZombie[n] = zombieType[n].GetComponent<Animation>();
            animationDegliZombie[n].Stop();
            zombieType[n].SetActive(false);
        }

        // anim della random
        zombieType[zombieActive].SetActive(true);
        // zombieActive and lastZombie are both 0 here; Reset then switches to the chosen zombie or
        // restarts walk on 0.
        Reset();
    


    }

    /// <summary>
    /// do a turnaround, when zombie is near
    /// </summary>
    public void Gira()
    {
        // 180 degrees on Y turns the zombie around; Reset sets it back to 0.
        zombieType[zombieActive].transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        animationDegliZombie[zombieActive].Rewind ();
        // The upper bound is exclusive, so n is 1 to 6 and one case always matches.
        int n = Random.Range(1, 7); // 6 states

        switch (n)
        {
            case 1:
                animationDegliZombie[zombieActive].Play("attack1");
                break;
            case 2:
                animationDegliZombie[zombieActive].Play("attack2");
                break;
            case 3:
                animationDegliZombie[zombieActive].Play("fallBack");
                break;
            case 4:
                animationDegliZombie[zombieActive].Play("run");
                break;
            case 5:
                animationDegliZombie[zombieActive].Play("hit2");
                break;
            case 6:
                animationDegliZombie[zombieActive].Play("shamble");
                break;
        }   
    }

    /// <summary>
    /// only writes a debug message
    /// </summary>
    public void RandomZombie()
    {
        Debug.Log(" e adesso scopri chi lo attiva");
    }

    /// <summary>
    /// make the zombie walk from the far
    /// </summary>
    public void Reset()
    {
        // offset from passed zombie
        zombieActive = Random.Range (0, zombieType.Length);
        
        // Same zombie stays active and just restarts walk, so there is no deactivate and
        // reactivate.
        if (lastZombie == zombieActive) // is the same :)
        {
            zombieType[zombieActive].transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
            animationDegliZombie [zombieActive].Play ("walk");
        }
        else // new zombie
        {
            // Stops and hides the previous zombie so only one is ever active.
            animationDegliZombie[lastZombie].Stop();
            zombieType[lastZombie].SetActive(false);            
            zombieType[zombieActive].SetActive(true);
            zombieType[zombieActive].transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
            animationDegliZombie [zombieActive].Play ("walk");
            lastZombie = zombieActive;
        }

    }

    /// <summary>
    /// zombie scream once
    /// </summary>
    public void Scream()
    {
        // Needs at least one clip: with an empty array Range returns 0 and the index throws.
        int n = Random.Range (0, zombieScream.Length);
        // Uses the legacy audio shortcut, so this object needs an AudioSource.
        this.audio.clip = zombieScream [n];
        this.audio.Play ();
    }


}
