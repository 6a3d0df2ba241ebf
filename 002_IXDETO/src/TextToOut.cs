/*
 * Lays out a string as a row of textured glyph quads, centred horizontally on a point, from a
 * Font's character metrics scaled down by a fixed factor. Every constructed instance adds itself
 * to the static Texts list, and Output draws each entry with immediate-mode GL. Each instance also
 * subscribes to the font's texture rebuild callback, so its cached glyph UVs are refetched
 * whenever the font atlas changes.
 */
using System.Collections.Generic;
using UnityEngine;

class TextToOut
{
    /// <summary>
    /// Shared registry that the constructor fills; Output walks all of it.
    /// </summary>
    public static List<TextToOut> Texts = new List<TextToOut>();
    private readonly Font font;
    private readonly List<GliphPos> listOfChars = new List<GliphPos>();

    public TextToOut(string text, Vector2 center, Font font)
    {
        var kMapScale = 0.0025f;
        this.font=font;
        // Glyphs must be requested in the font texture before GetCharacterInfo returns valid
        // metrics for them.
        font.RequestCharactersInTexture(text);
        // The first pass sums widths in font units. The extra gaps after '1' and after spaces are
        // divided by kMapScale here, so after the scaling below they come to 0.005 and 0.02.
        float summLenght = 0;
        CharacterInfo info;
        foreach (var charcter in text)
        {
            font.GetCharacterInfo(charcter, out info);
            summLenght += info.vert.width;
            if (charcter == '1')
            {
                summLenght += 0.005f / kMapScale;
            }
            if (charcter == ' ')
            {
                summLenght += 0.02f / kMapScale;
            }
        }
        summLenght *= kMapScale;

        // Example: a total width of 0.4 centred at x = 1 starts the pen at 0.8.
        float currentPos = center.x - (summLenght/2);

        foreach (var charcter in text)
        {

            font.GetCharacterInfo(charcter, out info);
            var gliphPos = new GliphPos() {Ch = charcter, Info = info};


            var vertex = new Rect(info.vert.x*kMapScale, info.vert.y*kMapScale, info.vert.width*kMapScale,
                                  info.vert.height*kMapScale);
            // Each rect offsets the pen position by the glyph's own scaled vertex offset. The pen
            // then advances by the scaled width plus the same extra gaps as in the first pass, so
            // the laid-out row matches the measured width.
            gliphPos.Position =  new Rect(currentPos + vertex.x, center.y + vertex.y , vertex.width, vertex.height);
            currentPos += info.vert.width*kMapScale;
            if (charcter == '1')
            {
                currentPos += 0.005f;
            }
            if (charcter == ' ')
            {
                currentPos += 0.02f;
            }

            listOfChars.Add(gliphPos);
        }
        // Rebuilding the atlas makes the stored UVs stale, so UpdateCharInfo refetches them;
        // positions are not recomputed.
        font.textureRebuildCallback += UpdateCharInfo;
        Texts.Add(this);
    }

    public static void Output()
    {
        foreach (var text in Texts)
        {
            text.font.material.SetPass(0);
            GL.Begin(GL.QUADS);
            foreach (var charactr in text.listOfChars)
            {
                // The UVs of flipped glyphs are laid out differently in the atlas, so the UV
                // corners are assigned to the quad corners in another order than for unflipped
                // glyphs. Both branches draw black quads.
                if (charactr.Info.flipped)
                {
                    GL.Color(new Color(0,0,0,1));
                    GL.TexCoord2(charactr.Info.uv.x + charactr.Info.uv.width, charactr.Info.uv.y);
                    GL.Vertex3(charactr.Position.x, charactr.Position.y, 0.0f);

                    GL.TexCoord2(charactr.Info.uv.x, charactr.Info.uv.y);
                    GL.Vertex3(charactr.Position.x, charactr.Position.y + charactr.Position.height, 0.0f);

                    GL.TexCoord2(charactr.Info.uv.x, charactr.Info.uv.y + charactr.Info.uv.height);
                    GL.Vertex3(charactr.Position.x + charactr.Position.width, charactr.Position.y + charactr.Position.height, 0.0f);

                    GL.TexCoord2(charactr.Info.uv.x + charactr.Info.uv.width, charactr.Info.uv.y + charactr.Info.uv.height);
                    GL.Vertex3(charactr.Position.x + charactr.Position.width, charactr.Position.y, 0.0f);
                }
                else
                {
                    GL.Color(new Color(0, 0, 0, 1));
                    GL.TexCoord2(charactr.Info.uv.x, charactr.Info.uv.y + charactr.Info.uv.height);
                    GL.Vertex3(charactr.Position.x, charactr.Position.y, 0);

                    GL.TexCoord2(charactr.Info.uv.x, charactr.Info.uv.y);
                    GL.Vertex3(charactr.Position.x, charactr.Position.y + charactr.Position.height, 0.0f);

                    GL.TexCoord2(charactr.Info.uv.x + charactr.Info.uv.width, charactr.Info.uv.y);
                    GL.Vertex3(charactr.Position.x + charactr.Position.width, charactr.Position.y + charactr.Position.height, 0.0f);

                    GL.TexCoord2(charactr.Info.uv.x + charactr.Info.uv.width, charactr.Info.uv.y + charactr.Info.uv.height);
                    GL.Vertex3(charactr.Position.x + charactr.Position.width, charactr.Position.y, 0.0f);

                }
            }

            GL.End();
        }
    }

    /// <summary>
    /// Only Info is refreshed; Position keeps the layout computed in the constructor.
    /// </summary>
    private void UpdateCharInfo()
    {
        foreach (var gliph in listOfChars)
        {
            CharacterInfo info;
            font.GetCharacterInfo(gliph.Ch, out info);
            gliph.Info = info;
        }
    }

    /// <summary>
    /// GliphPos is a class, so assigning Info inside the foreach in UpdateCharInfo updates the
    /// stored element in place.
    /// </summary>
    public class GliphPos
    {
        public char Ch;
        public CharacterInfo Info;
        public Rect Position;
    }
}
