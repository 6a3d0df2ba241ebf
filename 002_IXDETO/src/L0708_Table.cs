/*
 * Holds and draws a results grid of a header row and five data rows of strings. A leading caret
 * marks a read-only label, an empty string is an editable field, and any other text is user input,
 * drawn green or red depending on whether it matches that row's gravity-versus-buoyancy
 * comparison. AddResults fills the first empty row, ClearResults resets the filled rows, and
 * IsCorrectTable checks every row.
 */
using UnityEngine;


public class L0708_Table : MonoBehaviour
{
	public bool isVisible;
    public Texture hightlightTexture;

    /// <summary>
    /// Counts filled rows; OnGUI changes the bottom button's label once this equals 5, the number
    /// of data rows.
    /// </summary>
    int countOfResults = 0;
    /// <summary>
    /// AddResults writes mass, gravity and buoyancy into columns 1 to 3; column 4 holds the user's
    /// comparison sign.
    /// </summary>
    string[][] output = new string[][] {
    new string[]{"^<b><color=red>Ключевая точка</color></b>","^масса груза,кг","^Сила тяжести,Н","^Выталкивающая сила,Н","^Сравнение Fт и Fa","^Поведение тела(погружается, всплывает, лежит на дне, плавает на поверхности)"},
    new string[]{"^1","^","^","^", string.Empty,"^"},
    new string[]{"^2","^","^","^", string.Empty,"^"},
    new string[]{"^3","^","^","^", string.Empty,"^"},
    new string[]{"^4","^","^","^", string.Empty,"^"},
    new string[]{"^5","^","^","^", string.Empty,"^"}
    };
	//отступ от левого края
    public float left = 20.0f;
	//отступ от верхнего края
    public float top = 20.0f;
	//ширина и высота ввода текста
	public float e_width = 30.0f;
	public float e_height = 25.0f;
	//ширина и высота ячейки
	public float t_width = 30.0f;
	public float t_height = 30.0f;

	//Погрешность
    float Eps = 0.01f;
	
    /// <summary>
    /// Uses the first row from 1 whose mass cell is a bare caret. With all five rows full, the loop
    /// ends at output.Length and the write throws IndexOutOfRangeException after the count has
    /// already risen.
    /// </summary>
    public void AddResults(float weight,float gravity,float archim)
    {
        countOfResults++;
        int i = 1;
        for (; i < output.Length; i++)
        {
            if (output[i][1]=="^")
            {
                break;
            }
        }
        output[i][1] = "^" + weight.ToString();
        output[i][2] = "^" + gravity.ToString();
        output[i][3] = "^" + archim.ToString();
        // Emptying the comparison cell reopens it as an editable field for the new values.
        output[i][4] = string.Empty;
    }
    /// <summary>
    /// Only rows holding data are reset and counted down, so countOfResults returns to zero from
    /// any fill level.
    /// </summary>
    public void ClearResults()
    {
        for (int i = 1; i < output.Length; i++)
        {
            if (output[i][1] != "^")
            {
                output[i][1] = "^";
                output[i][2] = "^";
                output[i][3] = "^";
                output[i][4] = string.Empty;
                countOfResults--;
            }
        }
    }
    /// <summary>
    /// Rows without gravity or buoyancy count as correct, and unparsable values give false. The
    /// user's cell must be "&lt;" when gravity is smaller, "&gt;" when it is larger, or "=" when
    /// the two are within Eps; for example, 19.62 and 981 need "&lt;".
    /// </summary>
    public bool IsCorrectInLine(int i)
    {
        if (output[i][3] =="^")
        {
            return true;
        }
        if (output[i][2]=="^")
        {
            return true;
        }

        float p1;
        float p2;
        try
        {
            p1 = float.Parse(output[i][2].ToString().Substring(1));
            p2 = float.Parse(output[i][3].ToString().Substring(1));
        }
        catch
        {
            return false;
        }


        if (p1<p2&& output[i][4]== "<")
        {
            return true;
        }
        if (p1 > p2 && output[i][4] == ">")
        {
            return true;
        }
        // Equality means a difference under 0.01, so 9.81 and 9.815 need "=".
        if(Mathf.Abs(p1-p2)<Eps && output[i][4] == "=")
        {
            return true;
        }
        return false;
    }

    public bool IsCorrectTable()
    {
        for (int i = 1; i < output.Length; i++)
        {
            if (!IsCorrectInLine(i))
            {
                return false;
            }
        }
        return true;
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width - 100, 10, 100, 20), "Таблица"))
        {
            isVisible = !isVisible;
        }
        if (isVisible)
        {

            GUI.Box(new Rect(left, top, (e_width+t_width) * (output.Length - 2), (e_height + t_height)*(output[0].Length - 2)), "");
            for (int i = 0; i < output.Length; i++)
            {
                for (int j = 0; j < output[i].Length; j++)
                {
                    // Empty cells become text fields; typing a character turns the cell into user
                    // text, which is drawn coloured from the next pass.
                    if (output[i][j] == string.Empty)
                    {
                        output[i][j] = GUI.TextField(new Rect(j * t_width + left + 15, i * t_height + top, e_width,e_height),output[i][j]);
                    } else
                    {
                        if (output[i][j][0] == '^')
                        {
                            GUI.Label(new Rect(j * t_width + left + 15, i * t_height + top, e_width, e_height), output[i][j].Substring(1, output[i][j].Length - 1));
                        } else
                        {
                            string str;
                            if (!IsCorrectInLine(i))
                            {
                                Color savedColor = GUI.color;
                                GUI.color = Color.red;
                                 str = GUI.TextField(new Rect(j * t_width + left + 15, i * t_height + top, e_width, e_height), output[i][j]);
                                GUI.color = savedColor;
                            } else
                            {
                                Color savedColor = GUI.color;
                                GUI.color = Color.green;
                                str = GUI.TextField(new Rect(j * t_width + left + 15, i * t_height + top, e_width, e_height), output[i][j]);
                                GUI.color = savedColor;
                            }

                            // The coloured field's result is stored only when it is cleared to
                            // empty, which turns the cell back into a plain editable field; any
                            // other edit typed there is discarded.
                            if(str == string.Empty)
                            {
                                output[i][j] = str;
                            }
                        }
                    }
                }
            }

            // With five rows filled, the button does nothing when pressed; otherwise it hides the
            // table, as the X button does.
            if (countOfResults == 5)
            {
                if (GUI.Button(new Rect((output[output.Length-1].Length) * t_width +left, (output.Length) * t_height +top, e_width, e_height), "Готово"))
                {
				}
            } else if (GUI.Button(new Rect((output[output.Length-1].Length) * t_width +left, (output.Length) * t_height +top, e_width, e_height), "Далее"))
            {

                isVisible = false;
            }
            if(GUI.Button(new Rect(((output[output.Length-1].Length+1) * t_width), top,22,22), "X"))
            {
                isVisible = false;
            }
        }



    }
}
