/* ************
 * J25金属颗粒动画
 * 2016.8.26
 * 用于模拟颗粒运动
 * 
 * *************/
using UnityEngine;

public class Demo_08_26 : MonoBehaviour {

    public float Radius = 0.1f;//运动半径
    public float Speed = 0.1f;//运动速度

    private Vector3 thisPos;//颗粒的初始位置

	void Start () {
        thisPos = transform.localPosition;
	}
	
	void Update () {
        
        // A new random target within Radius of the start point is chosen every frame, so the
        // particle jitters in place instead of following a path; Speed caps its movement per
        // second.
        Vector3 Target = thisPos + Random.insideUnitSphere * Radius;
        
        float Dis = Speed * Time.deltaTime;
        
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, Target, Dis);

    }

    void OnDrawGizmos() {



    }
}
