using UnityEngine;

public class NewMaterialFont : MonoBehaviour
{

    public Shader shader;
    public Texture texture; // текстура, которая будет применяться
    public Color color; // цвет материала
    void Start()
    {
        // Each renderer gets its own material from the shader, so tinting one object leaves the
        // others unchanged.
        GetComponent<Renderer>().material = new Material(shader); //Создал материал с помощью ключевого слова new, деля ссылку, которая находится в скобках
        GetComponent<Renderer>().material.color = color;
        GetComponent<Renderer>().material.mainTexture = texture;
    }
    void Update()
    {

    }
}
