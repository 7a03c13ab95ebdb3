/*
 * Shared base for course pages that adds a Testing flag and an AbResourceList of Unity objects to
 * BaseUIForm.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public class CourseModuleBase : BaseUIForm
{
    public bool Testing;
    public  List<UnityEngine.Object> AbResourceList = new List<Object>();
}
