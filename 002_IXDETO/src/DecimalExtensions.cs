using System;
using System.Globalization;

/// <summary>
/// Removes trailing fractional zeros: 1.500 becomes 1.5 and 2.00 becomes 2.
/// </summary>
public static class DecimalExtensions {
    /// <summary>
    /// Возвращает десятичное число, представляющее значение параметра value, не содержащее последующих нулей дробной части числа
    /// </summary>
    public static decimal Normalize(this decimal value) {
        string resultString = value.ToString(CultureInfo.InvariantCulture);
        // Without a decimal point there are no fractional zeros, so the value is returned
        // unchanged.
        if (!resultString.Contains(".")) {
            return value;
        }
        for (; resultString[resultString.Length - 1] == '0'; resultString = resultString.Remove(resultString.Length - 1)) {

        }
        // Drops a lone point left when every fractional digit was zero.
        if (resultString.EndsWith(".")) {
            resultString = resultString.Remove(resultString.Length - 1);
        }
        return decimal.Parse(resultString, CultureInfo.InvariantCulture);
    }
}
