using UnityEngine;

public class RestartParticle : MonoBehaviour
{
    public ParticleSystem[] s;
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Clear before Play makes each system restart empty instead of continuing its existing
    /// particles.
    /// </summary>
    public void RestartPS()
    {
        foreach (ParticleSystem p in s)
        {
            p.Clear();
            p.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
