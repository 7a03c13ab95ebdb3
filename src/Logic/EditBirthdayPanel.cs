/*
 * Edits the logged-in user's birthday through three step-scroll lists. Display fills the current
 * values from the stored birthday, wires the buttons and fills the year and month lists. The day
 * list is filled only when the month callback runs, because its length depends on both year and
 * month. The drop callbacks parse the chosen strings into ints, Submit builds a DateTime from
 * them, and Hiding unwires the buttons and clears the lists.
 */
using System;
using System.Collections.Generic;
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace Logic {
    public class EditBirthdayPanel:BaseUIForm {
		public StepScrollRect YearsRect;
		public StepScrollRect MonthRect;
		public StepScrollRect DayRect;

		public Button SubmitBtn;
		public Button CancelBtn;
		/// <summary>
		/// A zero year means none is known yet; Display then passes null instead of a selection
		/// string.
		/// </summary>
		private int curYear=0;
		private int curMonth=1;
		private int curDay=1;

		public void Cancel() {
			UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditBirthdayPanel);
		}
		public void Submit() {
			LogHelper.Log(string.Format("{0}年{1}月{2}日",curYear,curMonth,curDay));
			Singleton<LoginUserManager>.getSingleton().User.SetBirthday(new DateTime(curYear,curMonth,curDay));
			UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditBirthdayPanel);
		}
		public override void Display() {
			base.Display();
            // new DateTime(0L) equals DateTime.MinValue, which serves as the "no birthday stored"
            // value.
            if (Singleton<LoginUserManager>.getSingleton().User.GetBirthday() != new DateTime(0L))
            {
				DateTime time = Singleton<LoginUserManager>.getSingleton().User.GetBirthday();
				curYear = time.Year;
				curMonth = time.Month;
				curDay = time.Day;
			}
			// Display adds these listeners every time the panel is shown, and Hiding removes them.
			// Without that, handlers would stack up and one click would run Submit several times.
			SubmitBtn.onClick.AddListener(Submit);
			CancelBtn.onClick.AddListener(Cancel);
			YearsRect.OnDropAction=yearDropCallback;
			YearsRect.InputItemData(GetYearList(),(GameObject obj,object data)=>{
				obj.GetComponent<Text>().text=data.ToString();
			},curYear!=0? (curYear).ToString() + " 年":null);
			MonthRect.OnDropAction=monthDropCallback;
			MonthRect.InputItemData(GetMonthsList(),(GameObject obj,object data)=>{
				obj.GetComponent<Text>().text=data.ToString();
			},(curMonth).ToString() + " 月");
		}
		public override void Hiding() {
			SubmitBtn.onClick.RemoveListener(Submit);
			CancelBtn.onClick.RemoveListener(Cancel);
			YearsRect.Clear();
			MonthRect.Clear();
			DayRect.Clear();
			base.Hiding();
		}
		/// <summary>
		/// Lists the current year and the 18 years before it: for year Y the items are Y-18 to Y,
		/// 19 in all.
		/// </summary>
		private List<object> GetYearList() {
			List<object> yearList=new List<object>();
			var now=DateTime.Now;
			int min=now.Year-18;
			for (int i = min; i <= now.Year; i++)
			{
				yearList.Add(i.ToString()+" 年");
			}
			return yearList;
		}
		private List<object> GetMonthsList() {
			List<object> monthsList=new List<object>();
			for (int i = 1; i < 13; i++)
			{
				monthsList.Add(i.ToString()+" 月");
			}
			return monthsList;
		}
		private List<object> GetDayList(int year,int month) {
			List<object> daysList=new List<object>();
			int dayMax=DateHelper.MouthDays(year,month);
			LogHelper.Log("MouthDays =="+dayMax);
			for (int i = 1; i < dayMax+1; i++)
			{
				daysList.Add(i.ToString()+" 日");
			}
			return daysList;
		}
		private void yearDropCallback(object o) {
			var str=o.ToString();
			// Reads the first four characters, so "2010 年" gives 2010. It then rebuilds the day
			// list, because the day count depends on the year.
			curYear=int.Parse(str.Substring(0,4));
			monthDropCallback(curMonth.ToString()+" 月");
		}
		private void monthDropCallback(object o) {
			var str=o.ToString();
			// Reads two characters: "12 月" gives 12, and "3 月" gives "3 ", which int.Parse accepts
			// with trailing whitespace as 3.
			curMonth=int.Parse(str.Substring(0,2));
			DayRect.OnDropAction=dayDropCallback;
			DayRect.InputItemData(GetDayList(curYear,curMonth),(GameObject obj,object data)=>{
				obj.GetComponent<Text>().text=data.ToString();
			},(curDay).ToString()+" 日");
		}
		private void dayDropCallback(object o) {
			var str=o.ToString();
			curDay=int.Parse(str.Substring(0,2));
		}
    }
}
