/*
 * Framework-flow test that asserts HotfixGameStart.IsAwake is true, failing with a message that
 * the hotfix starter did not run.
 */
using System;
using BDFramework.UnitTest;
using Game;

namespace Tests
{
    [UnitTest(Des = "框架流程测试")]
    public static class LogicTest_BDFramework
    {
        [UnitTest]
        public static void GameStartLogic()
        {
            Assert.Equals(HotfixGameStart.IsAwake,true,"热更启动器未执行");
        }
       
    }
}
