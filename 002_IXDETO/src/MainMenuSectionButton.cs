/*
 * A button in the section list that holds its LegacySection and forwards clicks to
 * MainMenu.ClickOnSectionButton. It shows selection by swapping sprites. The four sprite names are
 * saved once from the first instance and shared through static fields.
 */
using UnityEngine;

public class MainMenuSectionButton : MonoBehaviour
{
    public UILabel label;
    public UIImageButton button;
    public MainMenu mainMenu;
    public IXDETO.MainMenu.LegacySection section;

    // при первой загрузке кнопка имеет неправнильное конечное состояние
    // дружественное для других кнопок. Поэтому сохраняем его.
    private static string disabledSprite = null;
    private static string hoverSprite;
    private static string normalSprite;
    private static string pressedSprite;
    private static bool spriteSaved = false;
    private bool isSelect;

    void Start()
    {
        if (!spriteSaved)
        {
            SaveSprites(button);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetText(string text)
    {
        label.text = text;
    }

    /// <summary>
    /// Selected buttons use the pressed sprite for every state, with black text on a white shadow.
    /// Deselected ones restore the saved sprites, with white text on a black shadow. MainMenu calls
    /// this on buttons whose Start may not have run yet, so sprites are saved here if needed.
    /// </summary>
    public void SetSelect(bool select)
    {
        if (!spriteSaved)
        {
            SaveSprites(button);
        }

        if (select)
        {
            label.color = Color.black;
            label.effectColor = Color.white;
            button.disabledSprite = pressedSprite;
            button.hoverSprite = pressedSprite;
            button.normalSprite = pressedSprite;
            button.pressedSprite = pressedSprite;
            button.target.spriteName = pressedSprite;
        }
        else
        {
            label.effectColor = Color.black;
            label.color = Color.white;
            button.disabledSprite = disabledSprite;
            button.hoverSprite = hoverSprite;
            button.normalSprite = normalSprite;
            button.pressedSprite = pressedSprite;
            button.target.spriteName = normalSprite;
        }
        button.target.Update(); //Фиктивный зов для того, чтобы не возникало белых пятен или неполноценных спрайтов

    }

    private static void SaveSprites(UIImageButton button)
    {
        disabledSprite = button.disabledSprite;
        hoverSprite = button.hoverSprite;
        normalSprite = button.normalSprite;
        pressedSprite = button.pressedSprite;
        spriteSaved = true;
    }

    public void OnClick()
    {
        mainMenu.ClickOnSectionButton(this);
    }

}
