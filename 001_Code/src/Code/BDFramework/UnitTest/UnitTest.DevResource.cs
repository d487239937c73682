using System.Collections.Generic;
using System.Linq;
using BDFramework.ResourceMgr;
using BDFramework.UnitTest;
using UnityEngine;

namespace Code.BDFramework.UnitTest
{
    /// <summary>
    /// 资源管理器: loads window prefabs from the project's resources, at once and asynchronously.
    /// </summary>
    [UnitTest(Des = "资源管理测试-DevResource")]
    static public class APITest_AssetsManager_DevResource
    {
        [UnitTest(Des = "加载测试")]
        static public void Load()
        {
            var go = BResources.Load<GameObject>("Windows/Login/LoginView");
            Assert.Equals(go != null, true, "加载失败:Windows/Login/LoginView");
            GameObject.Destroy(go);
        }

        [UnitTest(Des = "加载测试2")]
        static public void LoadALL()
        {
            string[] paths = BResources.GetAssets("Windows");
            int loaded = 0;
            foreach (string path in paths)
            {
                var go = BResources.Load<GameObject>(path);
                if (go != null)
                {
                    loaded++;
                    GameObject.Destroy(go);
                }
            }
            Assert.Equals(paths.Length > 0 && loaded == paths.Length, true, "加载失败:" + (paths.Length - loaded) + "/" + paths.Length);
        }

        [UnitTest(Des = "异步测试")]
        static public void AsyncLoad()
        {
            BResources.AsyncLoad<GameObject>("Windows/Main/MainView", (go) =>
            {
                Assert.Equals(go != null, true, "异步加载失败:Windows/Main/MainView");
                GameObject.Destroy(go);
            });
        }

        [UnitTest(Des = "批量加载测试")]
        static public void MultipleLoad()
        {
            var paths = new List<string>() { "Windows/Login/LoginView", "Windows/Main/MainView", "Windows/Public/PromptView" };
            BResources.AsyncLoad(paths, (assets) =>
            {
                foreach (string path in paths)
                {
                    Assert.Equals(assets[path] != null, true, "批量加载失败:" + path);
                    GameObject.Destroy(assets[path]);
                }
            }, (done, total) =>
            {
                Debug.Log("批量加载 " + done + "/" + total);
            });
        }

        [UnitTest(Des = "路径获取测试")]
        static public void GetAssets()
        {
            string[] paths = BResources.GetAssets("Windows/Public");
            Assert.Equals(paths.Contains("Windows/Public/PromptView"), true, "路径获取失败:Windows/Public");
        }
    }
}
