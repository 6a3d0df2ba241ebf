/*
 * Plays a growing shock wave. While activateShockWave is set, Update grows this object and offsets
 * its "Normalmap" texture each frame. Once lifeTime seconds pass, it restores scale 0.01 and
 * offset zero, clears the flag and hides explosion, so the next trigger starts fresh.
 */
using UnityEngine;

//Скрипт реализующий тепловую волну 
//После того, как чашка взорвется волна исчезает
public class HeatWave : MonoBehaviour
{
    public GameObject explosion;
    float _lifeTime, timeLerp;

    public bool activateShockWave;
    public float speed = 4;
    public float lifeTime = 4;


    void Start()
    {
    }

    void Update()
    {
        if (activateShockWave == true)
        {
            _lifeTime += Time.deltaTime;
            // At speed 4 each axis grows by 4 units per second, which adds about 16 over the
            // default 4 s life.
            transform.localScale += Time.deltaTime * speed * new Vector3(1, 1, 1);
            GetComponent<Renderer>().material.SetTextureOffset("Normalmap", new Vector2(Time.deltaTime * speed * 5, Time.deltaTime * speed) * 5);

            if (_lifeTime > lifeTime)
            {
                transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                GetComponent<Renderer>().material.SetTextureOffset("Normalmap", new Vector2(0, 0));
                activateShockWave = false;
                explosion.SetActive(false);
                _lifeTime = 0;
            }
        }
    }
}
