/*
 * Handles 2D trigger contacts on drop targets and turns them into notifications. An object named
 * image1 accepts a collider named lali. Any other object compares a dropped result named one to
 * six against its own name. On Tensimeter, OnTriggerStay2D accepts a ball named bal1 to bal6,
 * destroys both the ball and this component, and posts ChangeBallShow. Multi-touch contacts are
 * ignored throughout.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class OtherCollision : MonoBehaviour
{
    public Image image;

    /// <summary>
    /// Static, so every instance shares it: any enter sets it and any exit clears it.
    /// </summary>
    public static bool isTrigger = false;  

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // With two or more fingers down, the contact is ignored entirely.
        if(Input.touchCount > 1)
        {
            return;
        }
        isTrigger = true;
        if (gameObject.name == "image1")
        {
            switch (collision.name)
            {
                case "lali":
                    Destroy(collision.gameObject);
                    Singleton<Notification>.getSingleton().Post((int)NotiEvent.PlaySound, 0);
                    image.gameObject.SetActive(true);
                    gameObject.SetActive(false);
                    Singleton<Notification>.getSingleton().Post((int)NotiEvent.ChangeTips, 2);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (collision.name)
            {
                case "one":
                case "two":
                case "three":
                case "four":
                case "five":
                case "six":
                    // A slot accepts only its own name; for example, slot "three" accepts "three".
                    // A mismatch shows tip 3 and leaves the dropped object in place.
                    if (gameObject.name != collision.name)
                    {
                        Singleton<Notification>.getSingleton().Post((int)NotiEvent.ChangeTips, 3);
                    }
                    else
                    {
                        collision.gameObject.SetActive(false);
                        Singleton<Notification>.getSingleton().Post((int)NotiEvent.PlaySound, 0);
                        Singleton<Notification>.getSingleton().Post((int)NotiEvent.ShowResultImage, collision.name);
                    }
                    break;
            }
        }
    }


    public void OnTriggerStay2D(Collider2D collision)
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        if (gameObject.name == "Tensimeter")
        {
            // With touch input, a ball is accepted only in the frame its first touch ends, that
            // is, on release. With no touches, as with a mouse, it is accepted while it overlaps.
            if(Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase != TouchPhase.Ended || Input.touchCount > 1)
                {
                    return;
                }
            }
            switch (collision.name)
            {
                case "bal1":
                case "bal2":
                case "bal3":
                case "bal4":
                case "bal5":
                case "bal6":
                    Destroy(collision.gameObject);
                    // Removes this component so no further ball is taken until
                    // Experimentwork.ShowResultImage adds or enables it again.
                    Destroy(transform.GetComponent<OtherCollision>());
                    Singleton<Notification>.getSingleton().Post((int)NotiEvent.PlaySound, 0);
                    Singleton<Notification>.getSingleton().Post((int)NotiEvent.ChangeBallShow, collision.name);
                    break;
            }
        }
    }

    public void OnTriggerExit2D(Collider2D collision)

    {

        isTrigger = false;

    }

   
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }
}
