/*
 * Turns objects that touch this body into bowl contents. On a collision it looks only at the first
 * contact point. If the collider on this side is one of six spawned substances, it starts the
 * explosion effect, clones that object into L07_21Engine.mixtureBowl and destroys the original.
 * The bowl size then decides what is shown: one item retextures and shows liqiud1, two items
 * retexture and show liquidMixture and the spoon and plasticine mixtures, and a third item makes
 * the engine reset. Textures come from SetTextureScript, chosen by the clone's name, and the shock
 * wave is started through HeatWave's activateShockWave flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//Скрипт для столкновений между объектами
public class CollisionScript : MonoBehaviour
{
    public GameObject explosion;
    public HeatWave heatWave;
    public L07_21Engine mainEngine;
    public SetTextureScript setTexture;
    /// <summary>
    /// Carries the touched object from OnCollisionEnter to СheckObjectsInBowl; it must be set
    /// before that call and is cleared at its end.
    /// </summary>
    GameObject oldObject;
    /// <summary>
    /// Counts contact points within one collision event and is reset to 0 after the loop, so every
    /// new event starts again at 1.
    /// </summary>
    int countCollision;

    /// <summary>
    /// Unity passes all contacts of a collision start at once, and only the contact counted as 1
    /// (the first in the array) is acted on. An object touching at several points is therefore
    /// added to the bowl once per event.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint point in collision.contacts)
        {
            countCollision++;
            if (countCollision == 1)
            {
                // thisCollider is the collider on this object's side of the contact. The names
                // carry the (Clone) suffix that Instantiate gives spawned copies, and any name not
                // listed does nothing.
                switch (point.thisCollider.name)
                {
                    // All six cases run the same steps in the same order. СheckObjectsInBowl
                    // clones oldObject, so it has to run before Destroy; Destroy itself only takes
                    // effect at the end of the frame.
                    case "Cleaner(Clone)":
                        StartCoroutine(Explosion());
                        oldObject = point.thisCollider.gameObject;
                        СheckObjectsInBowl();
                        Destroy(point.thisCollider.gameObject);
                        break;
                    case "coffe(Clone)":
                        StartCoroutine(Explosion());
                        oldObject = point.thisCollider.gameObject;
                        СheckObjectsInBowl();
                        Destroy(point.thisCollider.gameObject);
                        break;
                    case "Iron_Spoon(Clone)":
                        StartCoroutine(Explosion());
                        oldObject = point.thisCollider.gameObject;
                        СheckObjectsInBowl();
                        Destroy(point.thisCollider.gameObject);
                        break;
                    case "Oil(Clone)":
                        StartCoroutine(Explosion());
                        oldObject = point.thisCollider.gameObject;
                        СheckObjectsInBowl();
                        Destroy(point.thisCollider.gameObject);
                        break;
                    case "Plastilline(Clone)":
                        StartCoroutine(Explosion());
                        oldObject = point.thisCollider.gameObject;
                        СheckObjectsInBowl();
                        Destroy(point.thisCollider.gameObject);
                        break;
                    case "Water(Clone)":
                        StartCoroutine(Explosion());
                        oldObject = point.thisCollider.gameObject;
                        СheckObjectsInBowl();
                        Destroy(point.thisCollider.gameObject);
                        break;
                }
                Debug.Log($"Число веществ в чаше: {countCollision} ");
            }
         }
        countCollision = 0;
    }

    /// <summary>
    /// Clones the touched object out of view at (-1000, 0, 0) so a copy outlives the original.
    /// Instantiate appends another (Clone), so Water(Clone) is stored as Water(Clone)(Clone), the
    /// form the texture checks compare with. Example: the first drop gives Count 1 and shows
    /// liqiud1, the second gives Count 2 and shows liquidMixture, and the third gives Count 3, so
    /// ResetMarker empties the list and the next drop counts as 1 again.
    /// </summary>
    void СheckObjectsInBowl()
    {
        mainEngine.mixtureBowl.Add(Instantiate(oldObject, new Vector3(-1000, 0, 0), Quaternion.Euler(0, 0, 0)));
        if (mainEngine.mixtureBowl.Count == 1)
        {
            // Textures are set before liqiud1 is activated. Iron_Spoon and Plastilline clones
            // match no branch in Liquid1Mixture, so the textures stay as they were.
            Liquid1Mixture(mainEngine.mixtureBowl[0]);
            mainEngine.liqiud1.SetActive(true);

            Debug.Log($"имена веществ в смеси: {mainEngine.mixtureBowl[0].name}");
        }
        if (mainEngine.mixtureBowl.Count == 2)
        {
            mainEngine.liquidMixture.SetActive(true);
            // The entries are passed in drop order, but Mixture tests each pair both ways, so the
            // order of drops does not change the texture.
            Mixture(mainEngine.mixtureBowl[0], mainEngine.mixtureBowl[1]);
            Debug.Log($"имена веществ в смеси: {mainEngine.mixtureBowl[0].name}, {mainEngine.mixtureBowl[1].name}");
        }
        if (mainEngine.mixtureBowl.Count > 2)
        {
            mainEngine.ResetMarker();
        }
        oldObject = null;
    }

    /// <summary>
    /// Puts the same texture on liqiud1's first two material slots, so the renderer needs at least
    /// two materials or materials[1] throws. Renderer.material and materials work on per-object
    /// material instances.
    /// </summary>
    void Liquid1Mixture(GameObject firstGameObject)
    {
        if(firstGameObject.name == "Water(Clone)(Clone)")
        {
            mainEngine.liqiud1.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.waterTex);
            mainEngine.liqiud1.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.waterTex);
        }
        if (firstGameObject.name == "coffe(Clone)(Clone)")
        {
            mainEngine.liqiud1.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.coffeeTex);
            mainEngine.liqiud1.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.coffeeTex);
        }
        if (firstGameObject.name == "Cleaner(Clone)(Clone)")
        {
            mainEngine.liqiud1.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.cleanerTex);
            mainEngine.liqiud1.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.cleanerTex);
        }
        if (firstGameObject.name == "Oil(Clone)(Clone)")

        {
            mainEngine.liqiud1.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.oilTex);
            mainEngine.liqiud1.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.oilTex);
        }
    }
    /// <summary>
    /// Treats the two clone names as an unordered pair of the four liquids, which gives six cases.
    /// A pair with a spoon, a plasticine or the same liquid twice matches none and changes nothing.
    /// The chosen texture goes to both liquidMixture slots and to the first material of
    /// ironSpoonMixture and plasticineMixture, so those mixtures match the liquid in the bowl.
    /// </summary>
    void Mixture(GameObject firstGameObject, GameObject secondaryGameObject)
    {
        {
            
            Debug.Log("2");
            //Смешения Фактурки воды и кофе
            if (firstGameObject.name == "Water(Clone)(Clone)" && secondaryGameObject.name == "coffe(Clone)(Clone)" ||
                firstGameObject.name == "coffe(Clone)(Clone)" && secondaryGameObject.name == "Water(Clone)(Clone)")
            {
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", setTexture.waterAndCoffeeTex);
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.waterAndCoffeeTex);
                mainEngine.ironSpoonMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.waterAndCoffeeTex);
                mainEngine.plasticineMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.waterAndCoffeeTex);
            }
            //Смешения фактурки воды и пылесоса
            if (firstGameObject.name == "Water(Clone)(Clone)" && secondaryGameObject.name == "Cleaner(Clone)(Clone)" ||
                firstGameObject.name == "Cleaner(Clone)(Clone)" && secondaryGameObject.name == "Water(Clone)(Clone)")
            {
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", setTexture.waterAndCleanerTex);
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.waterAndCleanerTex);
                mainEngine.ironSpoonMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.waterAndCleanerTex);
                mainEngine.plasticineMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.waterAndCleanerTex);

            }
            //Смешения фактурки воды и мотора
            if (firstGameObject.name == "Water(Clone)(Clone)" && secondaryGameObject.name == "Oil(Clone)(Clone)" ||
                firstGameObject.name == "Oil(Clone)(Clone)" && secondaryGameObject.name == "Water(Clone)(Clone)")
            {
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", setTexture.waterAndOilTex);
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.waterAndOilTex);
                mainEngine.ironSpoonMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.waterAndOilTex);
                mainEngine.plasticineMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.waterAndOilTex);

            }
            //Смешения фактурки кофе и пылесоса
            if (firstGameObject.name == "coffe(Clone)(Clone)" && secondaryGameObject.name == "Cleaner(Clone)(Clone)" ||
                firstGameObject.name == "Cleaner(Clone)(Clone)" && secondaryGameObject.name == "coffe(Clone)(Clone)")
            {
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", setTexture.coffeeAndCleanerTex);
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.coffeeAndCleanerTex);
                mainEngine.ironSpoonMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.coffeeAndCleanerTex);
                mainEngine.plasticineMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.coffeeAndCleanerTex);

            }
            //Смешения текстурки кофе и мотора
            if (firstGameObject.name == "coffe(Clone)(Clone)" && secondaryGameObject.name == "Oil(Clone)(Clone)" ||
                firstGameObject.name == "Oil(Clone)(Clone)" && secondaryGameObject.name == "coffe(Clone)(Clone)")
            {
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", setTexture.coffeeAndOilTex);
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.coffeeAndOilTex);
                mainEngine.ironSpoonMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.coffeeAndOilTex);
                mainEngine.plasticineMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.coffeeAndOilTex);

            }
            //Смешения текстурки мотора и пылесоса
            if (firstGameObject.name == "Oil(Clone)(Clone)" && secondaryGameObject.name == "Cleaner(Clone)(Clone)" ||
                firstGameObject.name == "Cleaner(Clone)(Clone)" && secondaryGameObject.name == "Oil(Clone)(Clone)")
            {
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[0].SetTexture("_MainTex", setTexture.oilAndCleanerTex);
                mainEngine.liquidMixture.GetComponent<Renderer>().materials[1].SetTexture("_MainTex", setTexture.oilAndCleanerTex);
                mainEngine.ironSpoonMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.oilAndCleanerTex);
                mainEngine.plasticineMixture.GetComponent<Renderer>().material.SetTexture("_MainTex", setTexture.oilAndCleanerTex);

            }

        }
        

        
    }
    /// <summary>
    /// StartCoroutine runs this up to the first yield at once, so the explosion shows and the shock
    /// wave is flagged in the same frame as the collision. HeatWave hides the explosion when its
    /// lifetime runs out, and no step follows the 1.2 s wait.
    /// </summary>
    IEnumerator Explosion()
    {
        explosion.SetActive(true);
        heatWave.activateShockWave = true;
        yield return new WaitForSeconds(1.2f);
    }

}
