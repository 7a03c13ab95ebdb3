/*
 * Fills a ten-slot ranking board by inserting the current user at index rank and shifting the
 * other users down one slot. It then shows the user's avatar, rank texture and name in the title
 * and hint areas. Coroutines animate the board: Change starts ShowPanel for each of the first
 * three slots 0.3 s apart. ShowPanel slides the background and title in, grows a slot in four
 * scale steps, then reveals slots 3–9 and finally the hint.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
	[XLua.Hotfix]
	public class CourseRankingPage : CourseModuleBase
	{
		//排行榜头像
		public List<CircleImage> iconList;
		//排行榜昵称
		public List<Text> nameList;
		//排行榜图片（1、2、3）
		public List<Texture> ranking;
		//title
		public RawImage title_rank;
		public RawImage hint_rank;
		public CircleImage title_icon;
		public CircleImage hint_icon;
		public Text hint_name;
		public GameObject Hint;
		public RectTransform BG_Rank;
		public RectTransform Title;
		//当前名次
		private int rank;
		//当前用户昵称
		private string Name;
		//当前用户头像
		private Sprite icon;
		//其他用户头像
		private List<Sprite> otherIcon;
		//其他用户昵称
		private List<string> otherName;
		private bool isPsuh;

		/// <summary>
		/// 界面打开显示
		/// </summary>
		public override void Display()
		{
			base.Display();
			GetUserInfo(5);
		}
		[XLua.LuaCallCSharp]
		public void GetUserInfo(int correctCount)
		{
		}
		/// <summary>
		/// 初始化加载（排序、头像、昵称（true））
		/// </summary>
		[XLua.LuaCallCSharp]
		public void Init()
		{
			// Example with rank 2: slots 0–1 take otherName[0–1], slot 2 gets the user, slots 3–9
			// take otherName[2–8]. So nameList and iconList need 10 entries, and otherName and
			// otherIcon need 9.
			for (int i = 0; i < 10; i++)
			{
				//当前对象替换
				if (i == rank)
				{
					nameList[rank].text = Name;
					iconList[rank].sprite = icon;
				}
				//之前的不变
				else if (i < rank)
				{
					nameList[i].text = otherName[i];
					iconList[i].sprite = otherIcon[i];
				}
				//之后的前移一位
				else
				{
					nameList[i].text = otherName[i - 1];
					iconList[i].sprite = otherIcon[i - 1];
				}
			}
			//设置为true
			if (rank > 2)
			{
				// Only ranks below the first three activate the child named "Hide" under that
				// slot's parent.
				nameList[rank].transform.parent.transform.Find("Hide").gameObject.SetActive(true);
			}

			Sprite sprite = icon;
			//title头像
			title_icon.sprite = sprite;
			//hint头像
			hint_icon.sprite = sprite;
			//title排名
			Texture texture = ranking[rank];
			// ranking is indexed directly by rank, so it needs an entry at that index.
			title_rank.texture = texture;
			//hint排名
			hint_rank.texture = texture;
			//hint昵称
			hint_name.text = Name;
		}
		/// <summary>
		/// 前三个名字
		/// </summary>
		[XLua.LuaCallCSharp]
		private IEnumerator Change()
		{
			for (int a = 0; a < 3; a++)
			{
				// Each call runs the whole ShowPanel sequence, so the background, title and
				// later-slot steps also start once per slot.
				StartCoroutine(ShowPanel(nameList[a].transform.parent.gameObject));
				yield return new WaitForSeconds(0.3f);
			}
			StopCoroutine(Change());
		}
		/// <summary>
		/// 名字动画
		/// </summary>
		/// <param name="rank"></param>
		[XLua.LuaCallCSharp]
		private IEnumerator ShowPanel(GameObject rank)
		{
			BG_Rank.DOMoveX(Screen.width - 200, 0.2f);
			yield return new WaitForSeconds(0.2f);
			BG_Rank.transform.Find("Image (3)").DOMoveX(Screen.width - 150, 0.2f);
			yield return new WaitForSeconds(0.2f);
			//大小
			float scale = 4;
			// With scale 4, temp is 0.25, so the loop sets the slot's scale to 0.25, 0.5, 0.75 and
			// 1 at 0.1 s intervals.
			float temp = 1 / scale;
			float OldScale = 0;
			yield return new WaitForSeconds(0.1f);
			for (int i = 0; i < scale; i++)
			{
				OldScale += temp;
				rank.transform.localScale = new Vector3(OldScale, OldScale, 1);
				yield return new WaitForSeconds(0.1f);
			}
			Title.DOMoveY(Screen.height - 50, 0.5f);
			yield return new WaitForSeconds(1f);
			//name的触发
			for (int b = 3; b < 10; b++)
			{
				nameList[b].transform.parent.gameObject.SetActive(true);
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(3f);
			Hint.SetActive(true);
			yield return new WaitForSeconds(3f);
			StopCoroutine(ShowPanel(rank));
		}
	}
}
