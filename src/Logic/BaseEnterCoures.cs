/*
 * Provides a UI form that holds the course package it currently shows. UpdateData stores the
 * package, logs its package_id and then calls RequestData. RequestData does nothing here, so
 * subclasses override it to load content.
 */
using XLua;
using ApplicationManager;
using UnityEngine;
using Logic;
namespace Logic
{
    //lua的基类不能重写
    public class BaseEnterCoures : BaseUIForm
    {
        public ApplicationManager.CourseDataManager.MyCoursePackageListData.MyCoursePackageData curData;
        void Start()
        {
        }
        void Update()
        {

        }

        //刷新数据
        public virtual void UpdateData(ApplicationManager.CourseDataManager.MyCoursePackageListData.MyCoursePackageData data)
        {
            // The data is stored before RequestData runs, so overrides can read curData.
            curData = data;
            Tool.LogHelper.Log("UpdateData id =" + curData.package_id);
            RequestData();
        }
        public virtual void RequestData()
        {

        }
    }
}
