/*
 * Swings the meter needle around Y in proportion to the magnet's averaged speed, up to 45 degrees,
 * with the sign set by the direction of movement; DontReaction holds the needle at zero for a
 * while.
 */
using UnityEngine;
using System.Collections;

public class InductionDeviceAMMeter : MonoBehaviour {

    public Transform arrow;
    public InductionDeviceMagnet magnet;

    private float MAX_Y_ROTATION = 45;
    private bool react = true;
    private float X_Factor = 3f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (react)
        {
            // Speed times X_Factor, capped at 0.5, maps to 0 to 45 degrees: speed 0.1 with factor
            // 3 gives 0.3, which is 27 degrees, or -27 while the magnet moves in.
            float _speed = magnet.Speed * X_Factor < 0.5f ? magnet.Speed * X_Factor : 0.5f;
            float amount = MAX_Y_ROTATION * _speed / 0.5f;
            if (magnet.CurrentMove == InductionDeviceMagnet.Move.MOVE_IN)
                amount = -amount;
            arrow.transform.localRotation = Quaternion.Euler(arrow.transform.localRotation.eulerAngles.x, amount, arrow.transform.localRotation.eulerAngles.z);
        }
        else
            arrow.transform.localRotation = Quaternion.Euler(arrow.transform.localRotation.eulerAngles.x, 0, arrow.transform.localRotation.eulerAngles.z);
    }

    public void Set2XSpeed() { X_Factor = 5; }

    public void Set1XSpeed() { X_Factor = 3; }

    public void DontReaction(float time = .3f) {
        StartCoroutine(DontReact(time));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so under a reduced time scale the pause lasts longer in
    /// real time.
    /// </summary>
    IEnumerator DontReact(float time) {
        react = false;
        yield return new WaitForSeconds(time);
        react = true;
        yield return 0;
    }
}
