/*
 * Hides its object on the first trigger entry, then calls the destr callback; any exception from
 * it, including an unassigned delegate, is swallowed.
 */
using UnityEngine;

public class L0708_DisableOnCollision : MonoBehaviour
{
    public L0708_DisableOnCollision() {}

    public delegate void ActionOnDestroy();
    public L0708_DisableOnCollision.ActionOnDestroy destr;

    void Start()
    {
    }
 
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        gameObject.SetActive(false);
        try
        {
            destr();
        }
        catch
        {}
    }
}
