/*
 * Fills a value object's public properties from a LitJson object by reflection, matching each JSON
 * key to a property of the same name. Each value is first turned into text: a string becomes its
 * content and any other JSON becomes its JSON form. long and int properties parse that text as a
 * double and truncate it, JsonData properties take the raw node, and other types go through
 * Convert.ChangeType. A conversion failure is logged and leaves that property unchanged, and keys
 * with no matching property are logged as well.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Code.Game.Lib;
using Game.GameCore;
using LitJson;
using UnityEngine;

namespace Code.Module.Lib.Core
{
    public class BaseVo
    {
        /// <summary>
        /// 数据集
        /// </summary>
        public void initData(JsonData result)
        {
            foreach (KeyValuePair<string, JsonData> kvp in result)
            {
                string key = kvp.Key;
                Type type = this.GetType();
                if (type.GetProperty(key) != null)
                {
                    object value;
                    // Numbers are written and read in the invariant culture (JSON's own form), so the
                    // device's decimal separator plays no part; a JSON null gives null.
                    string result_val = kvp.Value == null ? null : kvp.Value.IsString ? kvp.Value.ToString() : kvp.Value.ToJson();
                    try
                    {
                        if (type.GetProperty(key).PropertyType == typeof(long))
                        {
                            // Parsing as a double accepts decimal and exponent forms; the cast
                            // then truncates toward zero, so 3.9 gives 3 and -2.5 gives -2.
                            long val_long = (long)double.Parse(result_val, CultureInfo.InvariantCulture);
                            value = Convert.ChangeType(val_long.ToString(), type.GetProperty(key).PropertyType);
                        }
                        else
                        if (type.GetProperty(key).PropertyType == typeof(int))
                        {
                            int val_int = (int)double.Parse(result_val, CultureInfo.InvariantCulture);
                            value = Convert.ChangeType(val_int.ToString(), type.GetProperty(key).PropertyType);
                        }
                        else if (type.GetProperty(key).PropertyType == typeof(JsonData))
                        {
                            value = kvp.Value;
                        }
                        else
                        {
                            // Example: a bool property receives the JSON text true, which Convert
                            // parses, while a string property gets a string's content as is and
                            // any other JSON in its serialised form.
                            value = Convert.ChangeType(result_val, type.GetProperty(key).PropertyType, CultureInfo.InvariantCulture);
                        }

                        type.GetProperty(key).SetValue(this, value, null);
                    }
                    catch (System.Exception e)
                    {
                        // The catch keeps one bad field from stopping the rest of the loop.
                        Debug.LogError("解析出错" + key + "=======" + result_val);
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
