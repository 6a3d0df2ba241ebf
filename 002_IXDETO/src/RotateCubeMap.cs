/*
 * The cubemap material's _Rotation matrix is updated every frame, in the editor as well. The X
 * angle advances by RotationSpeed per second and goes back to 0 past 180. Y and Z stay at their
 * inspector values. For example, a speed of 0.01 at 60 fps adds about 0.00017 per frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateCubeMap : MonoBehaviour {


    [Range(-180,180)]
    public float Rotationx;
    [Range(-180, 180)]
    public float Rotationy;
    [Range(-180, 180)]
    public float Rotationz;

    public Material mtlToRot;

    private Matrix4x4 rotMat;
 
    [Range(-2,2)]
    public float RotationSpeed = .01f;


    void Start () {


    }
 
 
	// Update is called once per frame
	void Update () {
        // With no material assigned, the angle stays frozen.
        if(mtlToRot == null) return; 
        
        this.Rotationx += RotationSpeed * Time.deltaTime;
        if (this.Rotationx > 180)
            this.Rotationx = 0;
        
        Quaternion rot = Quaternion.Euler(this.Rotationx, this.Rotationy, this.Rotationz);
        Matrix4x4 rotMat = Matrix4x4.TRS(Vector3.zero, rot, new Vector3(1,1,1));

        this.mtlToRot.SetMatrix("_Rotation", rotMat);
        
    }
}
