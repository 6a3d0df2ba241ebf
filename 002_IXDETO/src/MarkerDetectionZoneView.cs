/*
 * Shows or hides the detection window's visuals by toggling its label, logo, border, back sprite,
 * scaler and sprite lerp together. EnableAll needs Start to have cached the components first.
 * Disabling the scaler also stops it tracking screen-size changes.
 */
using UnityEngine;

public class MarkerDetectionZoneView : MonoBehaviour
{
    UISpriteLerp lerp;

    UILabel label;

    public UISprite Border;

    public UISprite logo;

    MarkerDetectionZoneScaler scaler;

    UISprite back;

    // Use this for initialization
    void Start()
    {
        lerp = GetComponent<UISpriteLerp>();
        label = GetComponentInChildren<UILabel>();
        scaler = GetComponent<MarkerDetectionZoneScaler>();
        back = GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void EnableAll(bool enable)
    {
        label.enabled = enable;
        logo.enabled = enable;
        Border.enabled = enable;
        scaler.enabled = enable;
        lerp.enabled = enable;
        back.enabled = enable;
    }
}
