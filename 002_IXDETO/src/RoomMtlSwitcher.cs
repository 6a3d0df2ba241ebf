/*
 * Saves each renderer's material at start, then swaps all of Obj to SwitchTo or to a given
 * material. It can restore the saved materials, which also happens on destroy.
 */
using UnityEngine;

public class RoomMtlSwitcher : MonoBehaviour {
    public MeshRenderer[] Obj;
    public Material SwitchTo;
    private Material[] objMtls;

    // Use this for initialization
    void Start ()
    {
        objMtls = new Material[Obj.Length];
        for (int i = 0; i < Obj.Length; i++)
        {
            objMtls[i] = Obj[i].material;
        }
	}
	
	public void Switch()
    {
        for (int i = 0; i < Obj.Length; i++)
        {
            Obj[i].material = SwitchTo;
        }
    }

    public void Switch(Material mtl)
    {
        for (int i = 0; i < Obj.Length; i++)
        {
            Obj[i].material = mtl;
        }
    }

    /// <summary>
    /// Needs Start to have filled objMtls, whose entries line up with Obj by index.
    /// </summary>
    public void SwitchBack()
    {
        for (int i = 0; i < Obj.Length; i++)
        {
            Obj[i].material = objMtls[i];
        }
    }
    void OnDestroy()
    {
        SwitchBack();
    }
}
