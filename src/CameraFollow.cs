/*
 * Keeps the camera in a fixed direction from the player, moving back 6 units per
 * playControl.scalelevel and easing toward that point. The starting rotation is restored every
 * frame, which undoes the LookAt.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Camera cam;//摄像机
	public GameObject player;//跟随的目标
	
	Vector3 offset;
	Vector3 tempPosition;
	public PlayControl playControl;
	public float dis;
	float distance;//摄像机和目标的距离
    Quaternion camFirstRotate;
	void Start () {

        camFirstRotate = cam.transform.rotation;

        cam.transform.LookAt(player.transform);
		dis = 6.0f; 
		// The offset is about 20.41 long, so scalelevel 1 puts the camera about 26.41 away.
		offset = new Vector3(0,16.65f,-11.7f) - (new Vector3(0,-0.07f,0));
		distance = offset.magnitude;//长度 
		tempPosition = cam.transform.position;
	}
	
	void Update () {
        //每帧赋值摄像机的距离算出摄像机的位置
		Vector3 currentPosition = offset.normalized*(distance+playControl.scalelevel*dis) + player.transform.position;
        //平滑过渡到目标点
		tempPosition = Vector3.Lerp(tempPosition,currentPosition,10.0f*Time.deltaTime);	
		cam.transform.position = tempPosition;
        cam.transform.rotation = camFirstRotate;
    }
}
