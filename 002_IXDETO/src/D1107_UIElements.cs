/*
 * Writes two selector positions, shown one-based, and two voltages with two decimals and a volt
 * suffix into four Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class D1107_UIElements : MonoBehaviour
{
    public Text N1, N2, U1, U2;

    public void Apply(float n1, float n2, float u1, float u2)
    {
        N1.text = (n1 + 1).ToString();
        N2.text = (n2 + 1).ToString();
        U1.text = u1.ToString("0.00 В");
        U2.text = u2.ToString("0.00 В");
    }
}
