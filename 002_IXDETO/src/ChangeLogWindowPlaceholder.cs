/*
 * Holds the two editor-assigned Text labels, header and content, that the change-log window fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLogWindowPlaceholder : MonoBehaviour
{
    public Text Header;
    public Text Content;
}
