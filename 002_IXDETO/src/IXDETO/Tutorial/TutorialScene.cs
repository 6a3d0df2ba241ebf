/*
 * Marks the tutorial as shown as soon as this scene's object starts.
 */
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class TutorialScene : MonoBehaviour
    {
        private void Start()
        {
            TutorialTools.IsTutorialShowed = true;
        }
    }
}
