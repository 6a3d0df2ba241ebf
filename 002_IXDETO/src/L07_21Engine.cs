/*
 * Cycles four liquid prefabs on two markers and holds the shared bowl state. NextObject advances
 * one cursor over the list built in Start, spawns that prefab at the given marker and destroys
 * that marker's previous instance, so each marker keeps one live object. Update watches four
 * public flags and clears each one after acting, so a request runs once: two flags toggle the
 * spoon or plasticine, and two start their dip animations. CollisionScript fills mixtureBowl, and
 * ResetMarker empties it together with the marker lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Скрипт для перелистывания объектов с последней ссылкой на Индекс И следующий объект.
public class L07_21Engine : MonoBehaviour
{
    //Список объектов, которые будут двигаться и к которым можно будет обратиться
    public GameObject water, vegetableOil, cleaner, instantCoffee, ironSpoon, plasticine;
    GameObject lastMarker;
    GameObject isNowMarker;
    GameObject obj;
    GameObject newObject;
    public GameObject plasticineMixture, ironSpoonMixture,liqiud1,liquidMixture;
    /// <summary>
    /// One cursor is shared by both markers and incremented before use. From 0 the first spawn is
    /// vegetableOil, then cleaner, instantCoffee and water, at which point 4 wraps back to 0.
    /// </summary>
    int index;
    /// <summary>
    /// Toggle state for the spoon: true means the next request shows it; activatePl does the same
    /// for the plasticine.
    /// </summary>
    bool activateIR = true;
    bool activatePl = true;
    public bool activateIronSpoon,activatePlasticine;
    public bool activateAnimationIronSpoon,activateAnimationPlastiline;
    /// <summary>
    /// Only the four liquids are added, in Start; the spoon and plasticine are switched by the
    /// flags instead.
    /// </summary>
    List<GameObject> librariObject = new List<GameObject>();
    List<GameObject> marker1 = new List<GameObject>();
    List<GameObject> marker2 = new List<GameObject>();
    public List<GameObject> mixtureBowl = new List<GameObject>();

    private void Start()
    {
        librariObject.Add(water);
        librariObject.Add(vegetableOil);
        librariObject.Add(cleaner);
        librariObject.Add(instantCoffee);
    }
    private void Update()
    {
        if (activateIronSpoon == true)
        {
            ActivateIronSpoon();
            activateIronSpoon = false;
        }
        
        if(activatePlasticine == true)
        {
            ActivatePlastiline();
            activatePlasticine = false;
        }

        if(activateAnimationIronSpoon==true)
        {
            StartCoroutine(AnimationIronSpoon());
            activateAnimationIronSpoon=false;
        }
        if(activateAnimationPlastiline==true)
        {
            StartCoroutine(AnimationPlasticine());
            activateAnimationPlastiline = false;
        }
    }
    //Активировать ложку
    void ActivateIronSpoon()
    {
        if (activateIR == true)
        {
            ironSpoon.SetActive(true);
            activateIR = false;
        }
        else
        {
            ironSpoon.SetActive(false);
            activateIR = true;
        }
    }
    //Активировать пластилин
    void ActivatePlastiline()
    {
        if (activatePl == true)
        {
            plasticine.SetActive(true);
            activatePl = false;
        }
        else
        {
            plasticine.SetActive(false);
            activatePl = true;
        }
    }
    //Вывод количества объектов по методу
    public int CountLibrariObject()
    {
       return librariObject.Count;
    }
    //Вывод объектов из списка объектов по порядку
    public GameObject SeachForIndexObject(int index)
    {
        return librariObject[index];
    }
    //Метод котоырй перелистывает объекты
    public GameObject NextObject(GameObject marker)
    {
        index++;
        if (index > librariObject.Count-1)
        {
            index = 0;
        }
        if (index < 0)
        {
            index = librariObject.Count-1;
        }

        // Only MarkerObject0 and MarkerObject1 are handled. For any other name nothing spawns, and
        // obj keeps its previous value, which is null before the first spawn.
        if (marker.name == "MarkerObject0")
        {
            newObject = Instantiate(librariObject[index], marker.transform.position, Quaternion.identity);
            marker1.Add(newObject);

            // The new instance is added before the old one is removed, so after this step the list
            // holds just the new object at index 0.
            if (marker1.Count == 2)
            {
                Destroy(marker1[0]);
                marker1.RemoveAt(0);
            }

            Debug.Log(marker1.Count);
            
            obj = marker1[0];
        }
        if (marker.name == "MarkerObject1")
        {
            newObject = Instantiate(librariObject[index], marker.transform.position, Quaternion.identity);
            marker2.Add(newObject);

            if (marker2.Count == 2)
            {
                Destroy(marker2[0]);
                marker2.RemoveAt(0);
            }
            obj = marker2[0];

        }
        return obj;

    } 

    public void ResetMarker()
    {
        marker1.Clear();
        marker2.Clear();
        mixtureBowl.Clear();
        // index is not reset, so the next spawn continues the cycle where it stopped.
        liqiud1.SetActive(false);
        liquidMixture.SetActive(false);
    }

    /// <summary>
    /// Lowers the spoon by 0.015 per step until its local y drops below 0.01, shows
    /// ironSpoonMixture, then raises it until y passes 1.24. Starting from y 1.24, that is about 83
    /// steps down. WaitForSeconds(0.01) resumes at most once per frame, so at 60 fps each leg takes
    /// roughly 1.4 s.
    /// </summary>
    public IEnumerator AnimationIronSpoon()
    {
        while(ironSpoon.transform.localPosition.y>=0.01f)
        {
            ironSpoon.transform.localPosition -= new Vector3(0, 0.015f, 0);
            yield return new WaitForSeconds(0.01f);
        }
        ironSpoonMixture.SetActive(true);
        while (ironSpoon.transform.localPosition.y <= 1.24f)
        {
            ironSpoon.transform.localPosition += new Vector3(0, 0.015f, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Same motion and limits as the spoon, revealing plasticineMixture at the bottom.
    /// </summary>
    public IEnumerator AnimationPlasticine()
    {
        while (plasticine.transform.localPosition.y >= 0.01f)
        {
            plasticine.transform.localPosition -= new Vector3(0, 0.015f, 0);
            yield return new WaitForSeconds(0.01f);
        }
        plasticineMixture.SetActive(true);
        while (plasticine.transform.localPosition.y <= 1.24f)
        {
            plasticine.transform.localPosition += new Vector3(0, 0.015f, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }
  
}
