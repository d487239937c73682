using LitJson;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Game.GameLib;

namespace Code.Module.Lib.Core
{
    public class BaseVo
    {

        /// <summary>
        /// Copies each JSON key into the property of the same name by reflection. Keys without a
        /// property are logged and skipped, and properties absent from the JSON keep their values.
        /// </summary>
        public void initData(JsonData result)
        {
            foreach (KeyValuePair<string, JsonData> item in result)
            {
                string key = item.Key;
                Type class_info = this.GetType();
                //判断有无此属性 有则赋值
                if (class_info.GetProperty(key) != null)
                {
                    object obj;
                    string value = item.Value.ToString();
                    // A value that fails to convert is logged, and the property keeps its old
                    // value.
                    try
                    {
                        if (class_info.GetProperty(key).PropertyType == typeof(long))
                        {
                            // Numbers are parsed through double, so "12.7" or "1e3" are accepted.
                            // The fraction is truncated, e.g. 12.7 becomes 12.
                            long x = (long) double.Parse(value);
                            obj = Convert.ChangeType(x.ToString(), class_info.GetProperty(key).PropertyType);
                        }
                        else if (class_info.GetProperty(key).PropertyType == typeof(int))
                        {
                            obj = Convert.ChangeType(((int)double.Parse(value)).ToString(), class_info.GetProperty(key).PropertyType);
                        }
                        else if (class_info.GetProperty(key).PropertyType == typeof(JsonData))
                        {
                            obj = item.Value;
                        }
                        else
                        {
                            obj = Convert.ChangeType(value, class_info.GetProperty(key).PropertyType);
                        }
                        class_info.GetProperty(key).SetValue(this, obj, null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("解析出错"+ key +"=======" + item.Value.ToString());
                    }
                }
                else
                {
                    Debug.LogError("unset field:" + key);
                }
            }
        }
    }
}
