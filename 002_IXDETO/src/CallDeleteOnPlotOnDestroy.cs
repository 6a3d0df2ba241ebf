/*
 * Calls the static Plot.Delete whenever this component's object is destroyed.
 */
using UnityEngine;

public class CallDeleteOnPlotOnDestroy : MonoBehaviour {

    private void OnDestroy()
    {
        Plot.Delete();
    }
}
