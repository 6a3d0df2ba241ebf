/*
 * Plays a tuning-fork strike. Clicking, or calling HummerKick, starts Molot. Molot shows and
 * animates the object named molotochek, asks for particles after 0.3 s, and enables this object's
 * Animator 0.7 s later. After 0.45 s more it hides the hammer and sets kalebet, which blocks
 * further strikes. The waves flag hands off to Update, which plays the particle system on the next
 * frame and clears it. SetSlomo changes the Animator's smena value and toggles the meshes of
 * children 2 and 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnClickKamertone : MonoBehaviour
{

    ParticleSystem ps;
    Animator an;
    bool waves;
    bool kalebet;
    bool slowMo = true;

    // Use this for initialization
    void Start()
    {
        // The Animator starts disabled so the fork stays still until Molot enables it.
        an = GetComponent<Animator>(); an.enabled = false;
        // Requires a scene object named Particle System when Start runs.
        ps = GameObject.Find("Particle System").GetComponent<ParticleSystem>();
    }

    public void HummerKick()
    {
        // Strikes are allowed until a Molot run has finished and set kalebet.
        if (kalebet == false)
        {
            StartCoroutine(Molot());
        }
    }

    private void OnMouseDown()
    {
        HummerKick();
    }

    public IEnumerator Molot()
    {

        GameObject.Find("molotochek").GetComponentInChildren<MeshRenderer>().enabled = true;
        GameObject.Find("molotochek").GetComponent<Animator>().SetBool("udar", true);
        yield return new WaitForSeconds(0.3f);
        waves = true;
        yield return new WaitForSeconds(0.7f);
        an.enabled = true;
        an.SetFloat("smena", 0.6f);
        yield return new WaitForSeconds(0.45f);
        GameObject.Find("molotochek").GetComponentInChildren<MeshRenderer>().enabled = false;
        GameObject.Find("molotochek").GetComponent<Animator>().SetBool("udar", false);
        kalebet = true;
    }

    public void SetSlomo(bool val)
    {
        if (val)
        {
            an.SetFloat("smena", 0.7f);
            // Setting waves makes Update replay the particles on the next frame.
            waves = true;
            transform.GetChild(2).GetComponent<SkinnedMeshRenderer>().enabled = false;
            transform.GetChild(3).GetComponent<SkinnedMeshRenderer>().enabled = false;
        }
        else
        {
            an.SetFloat("smena", 0.3f);
            // Leaving slow motion stops the particles and clears those already shown.
            ps.Stop();
            ps.Clear();
            transform.GetChild(2).GetComponent<SkinnedMeshRenderer>().enabled = true;
            transform.GetChild(3).GetComponent<SkinnedMeshRenderer>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (waves)
        {
            ps.Play();
            waves = false;
        }
    }

}
