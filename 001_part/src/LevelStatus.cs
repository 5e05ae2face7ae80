/*
 * Passes level completion on to the RigidController component on the object named Player.
 */
using UnityEngine;



public class LevelStatus : MonoBehaviour
{
	public static int itemsNeeded = 10;
	 
	 
     void Awake()
    {
    }

    public void LevelCompleted()
    {
		((RigidController)GameObject.Find("Player").GetComponent(typeof(RigidController))).LevelCompleted();
    } 

}
