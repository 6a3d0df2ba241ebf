/*
 * Implementers report hover state, a timing value, hint text and their GameObject.
 */
using UnityEngine;

public interface ITooltipable
{
    bool IsMouseOver();
    float GetNeedTimeToFixed();
    string GetHintText();
    GameObject GetTooltipableGameObject();
}
