using UnityEngine;

/// <summary>
/// Turns touch presses into OnMouseDown messages on the hit collider, so objects written for mouse
/// clicks also react on touch screens.
/// </summary>
public class TouchToMouse : MonoBehaviour
{
    void Update()
    {

        //ѕолучаем луч, выпущенный из терминала MAIN, проход€щий через точку пространственного видимого экрана, где было совершено нажатие



        foreach (Touch t in Input.touches)
        {

            //ƒл€ каждого тача структуры touches каждого кадра выпускаем лучи.

            RaycastHit hit;
            //ѕроверка столкновени€ луча с объектом, имеющим коллайдер
            if (!Physics.Raycast(Camera.main.ScreenPointToRay(t.position), out hit))
            {
                continue;
            }

            // Only the Began phase sends the message, so a held finger gives one press, not one
            // per frame.
            if (t.phase == TouchPhase.Began)
            {
                // ѕри свершении столкновени€, если происходит первое нажатие на тачпад, обращаемс€ к объекту collider, испуска€ собщение " нопке мыши нажата"
                hit.transform.gameObject.SendMessage("OnMouseDown");
            }
        }
    }
}
