using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Этот скрипт присоединен к объекту и при его активации, выполняется метод вычисления расстояния между двумя точками
/// </summary>
public class L0912_ShowDistance : MonoBehaviour
{
    /// <summary>
    /// Linear Obkect 
    /// </summary>
    [Tooltip("Linear Obkect")]
    public ArrowSetPosition StickOrigin;
    /// <summary>
    /// Linear Double Obkect 
    /// </summary>
    [Tooltip("Linear Double Obkect")]
    public ArrowSetPosition TwoSideArrowOrigin;
    /// <summary>
    /// Resulting Ratio Object
    /// </summary>
    [Tooltip("Resulting Ratio Object")]
    public TextMesh TextWithShadowOrigin;
    /// <summary>
    /// преобразованный объект электрода
    /// </summary>
    [Tooltip("преобразованный объект электрода")]
    public Transform StartPoint;
    /// <summary>
    /// преобразованный объект электрода
    /// </summary>
    [Tooltip("преобразованный объект электрода")]
    public Transform EndPoint;
    /// <summary>
    /// Distance стика 
    /// </summary>
    [Tooltip("Distance стика ")]
    public float Distance = 1;

    public float Offset = 0.1f;
    
    public float ArrowsScale = 1;
    /// <summary>
    /// Ratio between scene and real distances
    /// </summary>
    [Tooltip("Ratio between scene and real distances")]
    public float DistanceScale = 1;
    
    public float TextUpDistanceScale = 1;
    // стиковый объект
    private ArrowSetPosition stick1;
    // второй стиковый объект
    private ArrowSetPosition stick2;
    //линейный объект
    private ArrowSetPosition twoSideArrow;

    private TextMesh textWithShadow;
    //Расстояние между двумя точками
    private float distanceBetweenPoints;
    /// <summary>
    /// Distance between two points in linear dimension
    /// </summary>
    /// <returns>
    /// Distance between two points in linear dimension
    /// </returns> 
    public float GetDistance()
    {
        return distanceBetweenPoints;
    }

    void Start()
    {

        // Sticks, arrow and label are spawned as unparented copies, so their scale is set directly
        // in world terms.
        stick1 = Instantiate(StickOrigin);
        stick2 = Instantiate(StickOrigin);

        Vector3 arrowsScale = new Vector3(ArrowsScale, ArrowsScale, ArrowsScale);

        twoSideArrow = Instantiate(TwoSideArrowOrigin);

        textWithShadow = Instantiate(TextWithShadowOrigin);

        stick1.transform.localScale = arrowsScale;
        stick2.transform.localScale = arrowsScale;
        twoSideArrow.transform.localScale = arrowsScale;
    }
    /// <summary>
    /// метод связывающий два обекта и указывающий на расстояние между ними
    /// </summary>
    void Update()
    {

        // Dimension lines are drawn on the side opposite the parent's forward direction.
        Vector3 forwardVector = -StartPoint.parent.forward;
        Vector3 upVector = StartPoint.parent.up;
        //Присваивание значение рассточния между двумя объектами
        distanceBetweenPoints = Mathf.Round((Vector3.Distance(StartPoint.position, EndPoint.position) * DistanceScale) * 1000) / 1000;

        // Each stick extends Offset past the arrow line, so the arrow ends touch the sticks inside
        // their tips.
        stick1.SetNewPosition(StartPoint.position, StartPoint.position + forwardVector * (Distance + Offset));
        stick2.SetNewPosition(EndPoint.position, EndPoint.position + forwardVector * (Distance + Offset));
        twoSideArrow.SetNewPosition(StartPoint.position + forwardVector * Distance, EndPoint.position + forwardVector * Distance);

        textWithShadow.transform.position = ((StartPoint.position + EndPoint.position)/2) + forwardVector * Distance + upVector * TextUpDistanceScale;
        // Invariant culture always shows a dot as the decimal separator, whatever the device
        // locale.
        textWithShadow.text = distanceBetweenPoints.ToString(CultureInfo.InvariantCulture);
    }
}
