/*
 * Returns a fallen building to its starting position, scale and rotation some time after it drops
 * below y = 0, except in "mode3_sudu", where it stays down. When the player or an enemy leaves the
 * trigger, only the rotation is reset.
 */
using UnityEngine;

public class Build : MonoBehaviour 
{
	public GameObject myBuild;
	public float yAngles;//建筑物的y轴的值
	float backtime;
	Vector3 firstpos;
	Vector3 firstscale;
	Quaternion firstquaternion;
	bool isfall;

    string gameModel;
    int backDelay;

	void Start () 
	{
		myBuild = gameObject;
		firstpos = myBuild.transform.position;
		firstscale = myBuild.transform.localScale;
		firstquaternion = myBuild.transform.rotation;
		yAngles = myBuild.transform.eulerAngles.y;

        gameModel = PlayerPrefs.GetString("GameMode");

        // The integer Random.Range excludes its maximum, so the wait is 40 to 59 seconds.
        backDelay = Random.Range(40,60);
    }
	void Update () 
	{
		backtime += Time.deltaTime;
		if (myBuild.transform.position.y <0 &&  isfall == false)
		{
			isfall = true;
			backtime = 0;
		}
		if (backtime >backDelay && isfall)
		{
            if (gameModel != "mode3_sudu")
            {
                myBuild.transform.position = firstpos;
                myBuild.transform.localScale = firstscale;
                myBuild.transform.rotation = firstquaternion;
                isfall = false;
            }
		}
	}
	void OnTriggerExit(Collider coll)
	{
		if (coll.tag == "Player" || coll.tag == "enemy")
		{
			myBuild.transform.rotation = firstquaternion;
		}
	}
}
