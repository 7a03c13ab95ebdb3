/*
 * A splash form that adds nothing to the base form's display.
 */
namespace Logic
{
    public class SplishPage : BaseUIForm
    {

        public override void Display()
        {
            base.Display();
        }

    }
}
