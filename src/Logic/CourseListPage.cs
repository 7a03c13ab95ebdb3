/*
 * A course list form whose lifecycle overrides only forward to HotfixBaseUIForm and whose Start
 * and Update are empty, so all of its behaviour comes from the base form.
 */
using Core;
using Tool;
using ApplicationManager;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
	public class CourseListPage:HotfixBaseUIForm
	{
        void Start()
        {
			
		}

		void Update()
		{
			
		}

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
