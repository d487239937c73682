/*
 * Fills a value object's public properties from a JSON object by reflection, matching each JSON
 * key to a property of the same name. Each value is turned into text, converted to the property's
 * type and assigned. Keys with no property and values that fail to convert are logged and skipped,
 * and those properties keep their previous values.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Game.GameLib;

namespace Code.Module.Lib.Core
{
    public class BaseVo
    {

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
                    // Numbers are written and read in the invariant culture (JSON's own form), so the
                    // device's decimal separator plays no part; a JSON null gives null.
                    string value = item.Value == null ? null : item.Value.IsString ? item.Value.ToString() : item.Value.ToJson();
                    try
                    {
                        // Integers go through double so decimal or exponent text is accepted and
                        // truncated: "12.7" becomes 12 and "1e3" becomes 1000. A JSON null fails
                        // to parse and is logged.
                        if (class_info.GetProperty(key).PropertyType == typeof(long))
                        {
                            long x = (long) double.Parse(value, CultureInfo.InvariantCulture);
                            obj = Convert.ChangeType(x.ToString(), class_info.GetProperty(key).PropertyType);
                        }
                        else if (class_info.GetProperty(key).PropertyType == typeof(int))
                        {
                            obj = Convert.ChangeType(((int)double.Parse(value, CultureInfo.InvariantCulture)).ToString(), class_info.GetProperty(key).PropertyType);
                        }
                        else if (class_info.GetProperty(key).PropertyType == typeof(JsonData))
                        {
                            // JsonData properties receive the raw node unchanged, so nested
                            // objects or arrays can be kept.
                            obj = item.Value;
                        }
                        else
                        {
                            // Other types such as string, float or bool convert from the text:
                            // "3.5" becomes 3.5f, and JSON true gives "true", which becomes true.
                            obj = Convert.ChangeType(value, class_info.GetProperty(key).PropertyType, CultureInfo.InvariantCulture);
                        }
                        class_info.GetProperty(key).SetValue(this, obj, null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("解析出错"+ key +"=======" + value);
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
