/*
 * Extension methods that turn settings enums into Russian display labels and back. LocalizedName
 * switches over the known members and falls back to the enum's own name. ParseFromLocalizedString
 * matches a label exactly and returns a fixed default for anything else. The parse overloads take
 * an enum value only as the extension receiver: its value is ignored and its type picks the
 * overload. The ThemeType parser is an ordinary static method instead.
 */
using UnityEngine;

public static class EnumLocalizator
{
    /// <summary>
    /// Values outside the listed cases return ToString(). The parser below does not recognise those
    /// names and turns them into Off.
    /// </summary>
    public static string LocalizedName(this Stereo3D.StereoMode mode)
    {
        switch (mode)
        {
            case Stereo3D.StereoMode.Anaglyph:
                return "Анаглифный";
            case Stereo3D.StereoMode.Chess:
                return "Шахматный";
            case Stereo3D.StereoMode.HorizontalStereo:
                return "Горизонтальное стерео";
            case Stereo3D.StereoMode.Interlaced:
                return "Межстрочный";
            case Stereo3D.StereoMode.Off:
                return "Выключен";
            case Stereo3D.StereoMode.VerticalStereo:
                return "Вертикальное стерео";
            default:
                return mode.ToString();
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so a label with an extra space returns Off. That is
    /// the same result as the real Off label, so a failed parse cannot be told apart from a genuine
    /// Off.
    /// </summary>
    public static Stereo3D.StereoMode ParseFromLocalizedString(this Stereo3D.StereoMode mode, string localizedString)
    {
        switch (localizedString)
        {
            case "Анаглифный":
                return Stereo3D.StereoMode.Anaglyph;
            case "Шахматный":
                return Stereo3D.StereoMode.Chess;
            case "Горизонтальное стерео":
                return Stereo3D.StereoMode.HorizontalStereo;
            case "Межстрочный":
                return Stereo3D.StereoMode.Interlaced;
            case "Выключен":
                return Stereo3D.StereoMode.Off;
            case "Вертикальное стерео":
                return Stereo3D.StereoMode.VerticalStereo;
            default:
                return Stereo3D.StereoMode.Off;
        }
    }

    /// <summary>
    /// AnaglyphType and Cams3D labels have no parse counterpart here, so they only convert one way.
    /// </summary>
    public static string LocalizedName(this Stereo3D.AnaglyphType anaglyph)
    {
        switch (anaglyph)
        {
            case Stereo3D.AnaglyphType.FullColor:
                return "Полноцветный";
            case Stereo3D.AnaglyphType.Monochrome:
                return "Монохромный";
            case Stereo3D.AnaglyphType.Optimized:
                return "Оптимизированный";
            case Stereo3D.AnaglyphType.Purple:
                return "Пурпурный";
            default:
                return anaglyph.ToString();
        }
    }

    public static string LocalizedName(this Stereo3D.Cams3D cams)
    {
        switch (cams)
        {
            case Stereo3D.Cams3D.LeftOnly:
                return "Только левый";
            case Stereo3D.Cams3D.LeftRight:
                return "Левый-Правый";
            case Stereo3D.Cams3D.RightLeft:
                return "Правый-Левый";
            case Stereo3D.Cams3D.RightOnly:
                return "Только правый";
            default:
                return cams.ToString();
        }
    }

    /// <summary>
    /// ThemeOne is the only mapped member; any other value returns its enum name.
    /// </summary>
    public static string LocalizedName(this InterfaceSettings.ThemeType theme)
    {
        switch (theme)
        {
            case InterfaceSettings.ThemeType.ThemeOne:
                return "Первая тема";
            default:
                return theme.ToString();
        }
    }

    /// <summary>
    /// Uses the same three labels as MarkerRecognizeQuality, so one label can parse into either
    /// enum; the receiver's type decides which.
    /// </summary>
    public static string LocalizedName(this GraphicSettings.GraphicsQuality quality)
    {
        switch (quality)
        {
            case GraphicSettings.GraphicsQuality.High:
                return "Высокое";
            case GraphicSettings.GraphicsQuality.Middle:
                return "Среднее";
            case GraphicSettings.GraphicsQuality.Low:
                return "Низкое";
            default:
                return quality.ToString();
        }
    }

    public static string LocalizedName(this GraphicSettings.Smooth smooth)
    {
        switch (smooth)
        {
            case GraphicSettings.Smooth.Off:
                return "Выключено";
            case GraphicSettings.Smooth.X2:
                return "2X";
            case GraphicSettings.Smooth.X4:
                return "4X";
            case GraphicSettings.Smooth.X8:
                return "8X";
            default:
                return smooth.ToString();
        }
    }

    public static string LocalizedName(this ARSettings.MarkerRecognizeQuality quality)
    {
        switch (quality)
        {
            case ARSettings.MarkerRecognizeQuality.High:
                return "Высокое";
            case ARSettings.MarkerRecognizeQuality.Low:
                return "Низкое";
            case ARSettings.MarkerRecognizeQuality.Middle:
                return "Среднее";
            default:
                return quality.ToString();
        }
    }

    /// <summary>
    /// Called as someQuality.ParseFromLocalizedString(label), where someQuality only selects this
    /// overload. Unknown labels give High.
    /// </summary>
    public static ARSettings.MarkerRecognizeQuality ParseFromLocalizedString(this ARSettings.MarkerRecognizeQuality quality, string localizedString)
    {
        switch (localizedString)
        {
            case "Высокое":
                return ARSettings.MarkerRecognizeQuality.High;
            case "Среднее":
                return ARSettings.MarkerRecognizeQuality.Middle;
            case "Низкое":
                return ARSettings.MarkerRecognizeQuality.Low;
            default:
                return ARSettings.MarkerRecognizeQuality.High;
        }
    }


    /// <summary>
    /// Fiducial and Natural are the only mapped members; other values return their enum name.
    /// </summary>
    public static string LocalizedName(this ARSettings.MarkersType mType)
    {
        switch (mType)
        {
            case ARSettings.MarkersType.Fiducial:
                return "Специальные";
            case ARSettings.MarkersType.Natural:
                return "Естественный";
            default:
                return mType.ToString();
        }
    }

    /// <summary>
    /// Unknown labels give Fiducial, so every input string yields one of the two members.
    /// </summary>
    public static ARSettings.MarkersType ParseFromLocalizedString(this ARSettings.MarkersType mType, string localizedString)
    {
        switch (localizedString)
        {
            case "Специальные":
                return ARSettings.MarkersType.Fiducial;
            case "Естественный":
                return ARSettings.MarkersType.Natural;
            default:
                return ARSettings.MarkersType.Fiducial;
        }
    }

    /// <summary>
    /// Not an extension method: call it as EnumLocalizator.ParseFromLocalizedString(label). Both
    /// branches return ThemeOne, so any input gives the same result.
    /// </summary>
    public static InterfaceSettings.ThemeType ParseFromLocalizedString(string localizedString)
    {
        switch (localizedString)
        {
            case "Первая тема":
                return InterfaceSettings.ThemeType.ThemeOne;
            default:
                return InterfaceSettings.ThemeType.ThemeOne;
        }
    }

    /// <summary>
    /// Unknown labels give High, while the Smooth parser below falls back to Off. Passing
    /// LocalizedName's output through here returns the original value for each mapped member.
    /// </summary>
    public static GraphicSettings.GraphicsQuality ParseFromLocalizedString(this GraphicSettings.GraphicsQuality quality, string localizedString)
    {
        switch (localizedString)
        {
            case "Высокое":
                return GraphicSettings.GraphicsQuality.High;
            case "Среднее":
                return GraphicSettings.GraphicsQuality.Middle;
            case "Низкое":
                return GraphicSettings.GraphicsQuality.Low;
            default:
                return GraphicSettings.GraphicsQuality.High;
        }
    }

    /// <summary>
    /// These labels equal the strings LocalizedName returns, so X4 round-trips through "4X". An
    /// unrecognised label, such as a lowercase "4x", gives Off.
    /// </summary>
    public static GraphicSettings.Smooth ParseFromLocalizedString(this GraphicSettings.Smooth smooth, string localizedString)
    {
        switch (localizedString)
        {
            case "Выключено":
                return GraphicSettings.Smooth.Off;
            case "2X":
                return GraphicSettings.Smooth.X2;
            case "4X":
                return GraphicSettings.Smooth.X4;
            case "8X":
                return GraphicSettings.Smooth.X8;
            default:
                return GraphicSettings.Smooth.Off;
        }
    }
}
