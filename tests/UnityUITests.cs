using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ThreeGenMenuButton = IXDETO.ThreeGenUI.MenuButton.MenuButton;

// Job 11: the ThreeGenUI menu button (uGUI) answers the pointer events that the event system sends it.
public class ThreeGenMenuButtonTests
{
    [Fact]
    public void ClickTogglesTheDropListAndLosingSelectionHidesItLater()
    {
        EngineHost.Reset();
        var eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
        var menu = new GameObject("MenuButton");
        menu.SetActive(false);
        var dropList = new GameObject("DropList");
        dropList.transform.SetParent(menu.transform, false);
        menu.AddComponent<Button>();
        menu.AddComponent<ThreeGenMenuButton>().DropList = dropList;
        menu.SetActive(true);
        Assert.False(dropList.activeSelf);

        var press = new PointerEventData(eventSystem);
        ExecuteEvents.Execute(menu, press, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(menu, press, ExecuteEvents.pointerClickHandler);
        Assert.True(dropList.activeSelf);
        Assert.Same(menu, eventSystem.currentSelectedGameObject);

        // A press on another control takes the selection; the list hides 0.2 s after the deselect.
        var other = new GameObject("Other").AddComponent<Button>().gameObject;
        ExecuteEvents.Execute(other, press, ExecuteEvents.pointerDownHandler);
        EngineHost.Run(6, 1 / 60f);
        Assert.True(dropList.activeSelf);
        EngineHost.Run(12, 1 / 60f);
        Assert.False(dropList.activeSelf);

        // A second click on the button closes the list it opened.
        ExecuteEvents.Execute(menu, press, ExecuteEvents.pointerClickHandler);
        ExecuteEvents.Execute(menu, press, ExecuteEvents.pointerClickHandler);
        Assert.False(dropList.activeSelf);
    }
}
