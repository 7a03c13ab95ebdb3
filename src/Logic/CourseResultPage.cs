using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
	/// <summary>
	/// Result page with the user's name and icon, three score sliders and stars.
	/// </summary>
	public class CourseResultPage : CourseModuleBase
	{
		//用户名
		public Text userName;
		//用户头像
		public CircleImage userIcon;
		//叉号
		public GameObject cross;
		/// <summary>
		/// 竖滑块
		/// </summary>
		//Discipline遵守纪律
		public Slider SliderDiscipline;

		//Create创造想象
		public Slider SliderCreate;

		//Coordinate团结协调
		public Slider SliderCoordinate;
		/// <summary>
		//星星
		/// </summary>
		public List<GameObject> starList = new List<GameObject>();

		public RectTransform BG;
		public Sprite sprite;

		public Button QuitBtn;

		/// <summary>
		/// 界面打开显示
		/// </summary>
		public override void Display()
		{
		}

		/// <summary>
		/// Only defers to the base hiding behaviour.
		/// </summary>
		public override void Hiding()
		{
			base.Hiding();
		}

		void GetUserInfo()
		{
		}

		/// <summary>
		/// 初始化调用
		/// </summary>
		/// <param name="dis">遵守纪律</param>
		/// <param name="cre">创造想象</param>
		/// <param name="coo">团结协调</param>
		public void InterfaceShow(int dis, int cre, int coo)
        {
            return;
		}
		/// <summary>
		/// 切换动画（X）
		/// </summary>
		private IEnumerator Change()
		{
			yield return new WaitForSeconds(0.1f);
		}
		/// <summary>
		/// 遵守纪律
		/// </summary>
		private IEnumerator ChangeDis(float num)
		{
			yield return new WaitForSeconds(0.1f);
		}
		/// <summary>
		/// 创造想象
		/// </summary>
		private IEnumerator ChangeCre(float num)
		{
			yield return new WaitForSeconds(0.1f);
		}
		/// <summary>
		/// 团结协调
		/// </summary>
		private IEnumerator ChangeCoo(float num)
		{
			yield return new WaitForSeconds(0.1f);
		}
		/// <summary>
		/// 显示星星
		/// </summary>
		/// <param name="count"></param>
		private IEnumerator Star(int count)
		{
			yield return new WaitForSeconds(0.1f);
		}
		/// <summary>
		/// 提交返回
		/// </summary>

		public void Submit()
		{
            return;
		}
    }
}
