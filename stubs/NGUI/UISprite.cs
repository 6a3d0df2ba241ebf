// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UISprite, an atlas sprite widget.
public class UISprite : UIWidget
{
    public string spriteName;
}
