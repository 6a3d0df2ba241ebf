using UnityEngine;

//Скрипт для искр
//ЖИзнь и исчезновение искры
public class Sparks : MonoBehaviour
{
    float RespawnTime;
    public float lifeTime = 0.3f;

    /// <summary>
    /// The object destroys itself once lifeTime passes, 0.3 seconds by default.
    /// </summary>
    void Update()
    {
        RespawnTime += Time.deltaTime;
        if(RespawnTime>lifeTime)
        {
            Destroy(gameObject);
        }
    }
}
