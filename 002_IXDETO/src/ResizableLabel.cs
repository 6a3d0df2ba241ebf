/*
 * Wraps text into the attached UILabel by inserting line breaks so that each line's estimated
 * width, its character count times fontWidthFactor, stays within maxWidth. It then records the
 * label's resulting pixel size, which callers read through RealWidth and RealHeight.
 */
using UnityEngine;
using System.Text;
using System.Linq;

public class ResizableLabel : MonoBehaviour
{
	private UILabel label;
    public int maxWidth = 400; // максимальная ширина в пикселах
    public float fontWidthFactor = 6.8f; // подобранный коэфициент, использует шрифт 23
	private int realWidth = 0;
	private int realHeight = 0;

	private void Start ()
    {
        label = GetComponent<UILabel>();
	}

	private void Update()
	{

	}

	public int RealWidth()
	{
		return realWidth;
	}

	public int RealHeight()
	{
		return realHeight;
	}

	void CheckRealSize()
	{
		realWidth = label.width;
		realHeight = label.height;
	}

	public void SetText(string text)
	{
        // преобразуем текст, добавляя '\n' там, где это нужно
		label = GetComponent<UILabel>();
		label.text = string.Empty;
		var words = text.Split(' ').ToList();
		var strBuilder = new StringBuilder();

        foreach (var word in words)
        {
            // The builder's length includes each trailing space. Example with factor 6.8 and
            // maxWidth 400: 58 characters give 394.4 and stay on the line, while 59 give 401.2, so
            // the word moves to a new line.
            if ((int)((strBuilder.Length + word.Length) * fontWidthFactor) > maxWidth) // превысили лимит
            {
                strBuilder.AppendLine();
                label.text += strBuilder.ToString();
                strBuilder = new StringBuilder();
                strBuilder.Append(word);
                strBuilder.Append(" ");
            }
            else
            {
                strBuilder.Append(word);
                strBuilder.Append(" ");
            }
        }

		label.text += strBuilder.ToString(); // дописываем остаток
		label.MakePixelPerfect();
		// The sizes are read only after MakePixelPerfect, so they reflect the wrapped text.
		CheckRealSize();
	}
}
