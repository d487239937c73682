/*
 * Runs the asset-bundle variant of the resource tests. Register hands BResources the streaming
 * assets folder, and each test then calls the matching test body in
 * APITest_AssetsManager_DevResource, so both test classes share the same checks. Close is given
 * Order 10000 and unloads everything.
 */
using System.Security.Cryptography;
using BDFramework.UnitTest;
using UnityEngine;

namespace Code.BDFramework.UnitTest
{
    using global::BDFramework.UnitTest;
    using BDFramework;
    using global::BDFramework.ResourceMgr;

    /// <summary>
    /// 资源管理器
    /// </summary>
    [UnitTest(Des = "资源管理测试-Assetbundle")]
    static public class APITest_AssetsManager_AssetsBundle
    {
        [UnitTest(Des = "初始化")]
        static public void Register()
        {

            // Passes the streaming assets folder to BResources.Load as the resource root for the
            // tests in this class.
            BResources.Load(Application.streamingAssetsPath);
        }
        [UnitTest(Des = "关闭", Order = 10000)]

		static public void Close()
		{ 
           BResources.UnloadAll();
        }

        [UnitTest(Des = "加载测试")]
		static public void Load()
		{
       APITest_AssetsManager_DevResource.Load();
		}
        [UnitTest(Des = "加载测试2")]
		static public void LoadALL()
		{
       APITest_AssetsManager_DevResource.LoadALL();
		}

        [UnitTest(Des = "异步测试")]
		static public void AsyncLoad()
		{
           APITest_AssetsManager_DevResource.AsyncLoad();

		}

        [UnitTest(Des = "批量加载测试")]
		static public void MultipleLoad()
		{
        APITest_AssetsManager_DevResource.MultipleLoad();
		}

        [UnitTest(Des = "路径获取测试")]
		static public void GetAssets()
		{
           APITest_AssetsManager_DevResource.GetAssets();
		}



    }
}
