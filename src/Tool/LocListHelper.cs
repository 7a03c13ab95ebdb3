/*
 * Loads the LocList text asset from Resources and returns the Name attribute of each CountryRegion
 * element under the root, in file order.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace Tool
{
    /// <summary>
    /// 国家地区列表 读取Resources/LocList.xml
    /// </summary>
    public class LocListHelper
    {
        public static List<string> ReadLocalXML()
        {
            List<string> countries = new List<string>();
            TextAsset asset = Resources.Load<TextAsset>("LocList");
            // A missing asset gives an empty list.
            if (asset != null)
            {
                foreach (XElement country in XDocument.Parse(asset.text).Root.Elements("CountryRegion"))
                {
                    countries.Add((string)country.Attribute("Name"));
                }
            }
            return countries;
        }
    }
}
