// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIDraggablePanel and UIDragPanelContents, a panel scrolled by dragging its contents.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}
