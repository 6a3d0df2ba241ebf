/*
 * Creates floating messages from a prefab under Resources. The prefab is loaded on first use and
 * cached in a static field. ShowFloatingMessage instantiates a copy, then calls Init and Show in
 * that order, so the text and lifetime are set before removal is scheduled.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.FloatingMessage
{
    public class FloatingMessageTool : MonoBehaviour
    {
        private static UnityEngine.GameObject prefab;

        private static UnityEngine.GameObject Prefab
        {
            // Loads again only while the cached field is null.
            get { return prefab ?? (prefab = Resources.Load<GameObject>("FloatingMessage/FloatingMessage")); }
        }

        public static FloatingMessageBehaviour ShowFloatingMessage(string message, float lifeTime = 1)
        {
            FloatingMessageBehaviour efm = LoadFromResources();
            efm.Init(message, lifeTime);
            efm.Show();
            return efm;
        }

        private static FloatingMessageBehaviour LoadFromResources()
        {
            GameObject go = Instantiate(Prefab);
            return go.GetComponent<FloatingMessageBehaviour>();
        }
    } 
}
