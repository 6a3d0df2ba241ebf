/*
 * Shows on this object's Image the IconSprites entry named iconName. With no match, the sprite
 * becomes null.
 */
using System.Net.Mime;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace IXDETO.ThreeGenUI
{
    public class InfoMessageIconController: MonoBehaviour
    {
        public Sprite[] IconSprites;

        public void SetSprite(string iconName)
        {
            Sprite sp = IconSprites.ToList().Find(x => x.name == iconName);
            GetComponent<global::UnityEngine.UI.Image>().sprite = sp;
        }

    }
}
