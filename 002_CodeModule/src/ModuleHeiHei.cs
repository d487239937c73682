using UnityEngine;
using Code.Module;
using Code.Module.Controller;
using Code.Module.Lib;
using Code.Module.View;
using Game.GameCore;
using BDFramework.UI;
namespace Code.Module
{
    /// <summary>
    /// 黑黑模块
    /// </summary>
    public class ModuleHeiHei
    {
    }
}
