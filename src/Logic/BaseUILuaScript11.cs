/*
 * Declares a UI form that changes nothing from BaseUIForm. Start and Update are empty.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Image = UnityEngine.UI.Image;
using Action = System.Action;
namespace Logic
{

    public class BaseUILuaScript11 : BaseUIForm
    {
        void Start()
        {
        }
        void Update()
        {

        }


        /// <summary>
        /// The Display, Hiding, Redisplay and Freeze overrides just call the base method; removing
        /// a base call would leave that step undone.
        /// </summary>
        public override void Display()
        {
            base.Display();
        }
        public override void Hiding()
        {
            base.Hiding();
        }
        public override void Redisplay()
        {
            base.Redisplay();
        }
        public override void Freeze()
        {
            base.Freeze();
        }
    }

}
