/*
 * Fills a value object's public properties from a LitJson object by reflection. Each JSON key is
 * matched to a property of the same name, its text is converted to the property type with
 * Convert.ChangeType and assigned, and keys with no matching property are logged as errors.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Code.Game.Lib{
    public class MainBaseVo<T> where T:class,new(){
        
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
                    object val = Convert.ChangeType(kvp.Value.ToString(),type.GetProperty(key).PropertyType) ;

                    type.GetProperty(key).SetValue(this,val,null);
                }
                else
                {
                    Debug.LogError("unset field:" + key);
                }
            }
        }

    }
}
