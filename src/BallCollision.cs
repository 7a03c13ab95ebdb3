/*
 * Turns a ball's physics contacts into notifications. Touching an object named "bucket_di" posts
 * message 1, and touching one named "Place" posts message 2; each carries the name of the hit
 * object's parent. Leaving any contact stops the ball dead.
 */
using UnityEngine;
using Core;

public class BallCollision : MonoBehaviour
{
    private Rigidbody ballRi;
    private bool isSend = true;
     
	// Use this for initialization
	void Awake ()
    {
       ballRi = this.gameObject.GetComponent<Rigidbody>();
	}   
    
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name == "bucket_di")
        {
            Singleton<Notification>.getSingleton().Post(1,collision.transform.parent.name);
            isSend = false;
        }

        if(collision.transform.name== "Place")
        {
            Singleton<Notification>.getSingleton().Post(2, collision.transform.parent.name);
        }
    }

    public void OnCollisionStay(Collision collision)
    {
    }

    public void OnCollisionExit(Collision collision)
    {
        ballRi.velocity = Vector3.zero;
        isSend = true;
    }
}
