/*
 * Holds the textures that CollisionScript applies: one per single liquid and one per unordered
 * pair of the four liquids.
 */
using UnityEngine;

//Список текстур для смешивания объектов между собой
public class SetTextureScript : MonoBehaviour
{
    public  Texture waterTex, coffeeTex, cleanerTex, oilTex;
    public Texture waterAndCoffeeTex;
    public Texture waterAndCleanerTex;
    public Texture waterAndOilTex;
    public Texture coffeeAndCleanerTex;
    public Texture coffeeAndOilTex;
    public Texture oilAndCleanerTex;
}
