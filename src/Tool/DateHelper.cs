/*
 * Static date helpers for weekday names, Unix timestamps and parsing date strings. A weekday is
 * found by counting days from 1900: daysYear adds the whole years, daysMouth and MouthDays add the
 * earlier months, and isRunNian handles leap years. That count is taken mod 7, with 0 meaning
 * Sunday, which matches GetWeekdayWord and GetIndexOfWeekString. ConvertDateToCustomWeekDay gives
 * a target date a relative label, judged from a given current date.
 */
using UnityEngine;
using System;
namespace Tool
{
    public class DateHelper : MonoBehaviour {
        /// <summary>
        /// 计算周几
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static int countWeekdays(int year, int month, int day)
        {
            // Example: 1900-01-01 gives a count of 1, and 1 % 7 = 1 gives Monday, the weekday of
            // that date.
            int daySum = coutDays(year, month, day);
            int weekday = (daySum % 7) %7;
            return weekday;
        }


        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <param name="second">true为秒，false为毫秒</param>
        /// <returns>返回时间戳（时间离1970，基准时间计算）</returns>
        public static long GetTimeStamp(bool second = true)
        {
            // Convert.ToInt64 rounds to the nearest whole second or millisecond instead of cutting
            // off the fraction.
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long tsTime;
            if (second)
                tsTime = Convert.ToInt64(ts.TotalSeconds);
            else
                tsTime = Convert.ToInt64(ts.TotalMilliseconds);
            return tsTime;
        }
        public static string GetWeekdayWord(int day)
        {
            // Values outside 0–6 come back as the number in text.
            switch (day)
            {
                case 0:
                    return "周日";
                case 1:
                    return "周一";
                case 2:
                    return "周二";
                case 3:
                    return "周三";
                case 4:
                    return "周四";
                case 5:
                    return "周五";
                case 6:
                    return "周六";
                default:
                    return day.ToString();
            }
        }

        //计算从1900年1月1日起的天数
        public static int coutDays(int _year, int _Mouth, int _day)
        {
            // The count starts at 1: January 1 of 1900 gives 1. Years before 1900 add no whole
            // years.
            return daysYear(1900, _year) + daysMouth(_year, _Mouth) + _day;
        }
        // 方法1--根据传入的年份1900---_year
        public static int daysYear(int yearOne, int yearTwo)
        {
            int counts = 0;
            // Counts the years from yearOne up to yearTwo - 1, and returns 0 when yearTwo is not
            // greater than yearOne.
            for (int i = yearOne; i < yearTwo; i++)
            {
                if (isRunNian(i))
                    counts = counts + 366;
                else
                    counts = counts + 365;
            }
            return counts;
        }

        // 方法2--计算当年_mouth之前各月的天数
        public static int daysMouth(int _year, int _mouth)
        {
            int counts = 0;
            // Adds months 1 through _mouth - 1, so January gives 0 and March in a leap year gives
            // 60.
            for (int i = 1; i < _mouth; i++)
            {
                counts = counts + MouthDays(_year, i);
            }
            return counts;
        }

        // 方法3--计算某月的天数
        public static int MouthDays(int _year, int _mouth)
        {
            switch (_mouth)
            {
                case 1: return 31;
                case 3: return 31;
                case 5: return 31;
                case 7: return 31;
                case 8: return 31;
                case 10: return 31;
                case 12: return 31;
                case 4: return 30;
                case 6: return 30;
                case 9: return 30;
                case 11: return 30;
                case 2:
                    if (isRunNian(_year))
                        return 29;
                    else
                        return 28;
                // Unknown month numbers count as zero days.
                default: return 0;
            }
        }

        // 方法4--判断是否是闰年
        public static bool isRunNian(int _year)
        {
            // 1900 is not a leap year, since it divides by 100 but not by 400; 2000 is a leap
            // year.
            if ((_year % 4 == 0 && _year % 100 != 0) || _year % 400 == 0)
                return true;
            return false;
        }




        /// <summary>
        /// 秒为单位 1970年开始
        /// </summary>
        /// <returns>The date time.</returns>
        /// <param name="timeSpan">Time span.</param>
        public static DateTime ConvertIntDateTime(string timeSpan)
        {
            // double.Parse throws on text that is not a number, and AddSeconds keeps any
            // fractional seconds.
            double timeStamp = double.Parse(timeSpan);
            DateTime dtStart = DateTime.MinValue;
            // The epoch is shifted into the local time zone before the seconds are added, so the
            // result is a local time.
            dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
            dtStart = dtStart.AddSeconds(timeStamp);
            return dtStart;
        }
        /// <summary>
        /// 依据当前时间来转换时间
        /// </summary>
        /// <param name="curDate"></param>
        /// <param name="fromDate"></param>
        /// <returns></returns>
        public static string ConvertDateToCustomWeekDay(DateTime curDate, DateTime fromDate)
        {
            // ts.Days cuts toward zero, and the today and tomorrow tests also compare the day of
            // the month.
            TimeSpan ts = fromDate - curDate;
            int curWeek = (int)curDate.DayOfWeek;
            int fromWeek = (int)fromDate.DayOfWeek;
            string returnValue = string.Empty;
            if (ts.Days < 1 && fromDate.Day == curDate.Day)
                returnValue = "今天";
            else if (ts.Days < 2 && fromDate.Day == curDate.AddDays(1).Day)
                returnValue = "明天";
            else if (fromDate < curDate.AddDays(-curWeek + 14))
            {
                // The cutoff is curDate minus curWeek plus 14 days, which is the Sunday two weeks
                // after this week's Sunday. Example: curDate is a Wednesday (3). A Friday two days
                // ahead gives this week's Friday. The coming Sunday (0) also counts as this week.
                // Next Monday fails both tests and gets the 下 prefix.
                if (ts.Days < 7 && (curWeek < fromWeek || fromWeek == 0))
                {
                    returnValue = string.Format("{0}{1}", "本", GetWeekdayWord(fromWeek));
                }
                else
                {
                    returnValue = string.Format("{0}{1}", "下", GetWeekdayWord(fromWeek));
                }
            }
            else
            {
                returnValue = GetWeekdayWord(fromWeek);
            }
            return returnValue;
        }

        public static System.DateTime GetDateFromString(string dateString)
        {
            // Accepts either two parts, year-month-day and hour:minute, or three parts with the
            // hour and minute separated by a space and any colons removed. Any other count logs an
            // error and returns DateTime(0). int.Parse and the DateTime constructor throw on bad
            // or out-of-range fields.
            string[] dateArr = dateString.Split(' ');
            if (dateArr.Length == 3)
            {
                string[] ymd = dateArr[0].Split('-');
                return new DateTime(int.Parse(ymd[0]), int.Parse(ymd[1]), int.Parse(ymd[2]), int.Parse(dateArr[1].Replace(":", string.Empty)), int.Parse(dateArr[2].Replace(":", string.Empty)), 0);
            }
            else if (dateArr.Length == 2)
            {
                //时间格式 2019-09-26 00:00 
                string[] ymd = dateArr[0].Split('-');
                string[] timeStr = dateArr[1].Split(':');
                return new DateTime(int.Parse(ymd[0]), int.Parse(ymd[1]), int.Parse(ymd[2]), int.Parse(timeStr[0]), int.Parse(timeStr[1]), 0);
            }
            else
            {
                LogHelper.LogError("GetDateFromString the string form is wrong");
                return new DateTime(0);
            }
        }
        /// <summary>
        /// 获取星期索引
        /// </summary>
        /// <param name="week"></param>
        /// <returns></returns>
        public static int GetIndexOfWeekString(string week)
        {
            // Strings it does not recognise keep 0, the same index as Sunday.
            int index = 0;
            switch (week)
            {
                case "周日":
                    index = 0;

                    break;
                case "周一":
                    index = 1;
                    break;
                case "周二":
                    index = 2;

                    break;
                case "周三":
                    index = 3;

                    break;
                case "周四":
                    index = 4;

                    break;
                case "周五":
                    index = 5;
                    break;
                case "周六":
                    index = 6;
                    break;
            }
            return index;
        }

        public static string GetTime00_00FromSecond(float second)
        {
            // Minutes do not wrap at an hour: 125 gives 02:05, and 3725 gives 62:05.
            return string.Format("{0}:{1}", Mathf.Floor(second / 60).ToString("00"), Mathf.Floor(second % 60).ToString("00"));
        }
    }

}
