/*
 * Gives each subclass type T one lazily created shared instance, built on the first getInstance
 * call under a double-checked lock so only one thread constructs it.
 */
using Game.GameLib;

namespace Code.Game.Lib{
    public class BaseMainClass<T> where T :class , new()
    {
     private static readonly object syslock = new object();
     private static T _instance ;
        public static  T getInstance(){
            if(_instance ==  null){
            lock (syslock){
                if(_instance ==  null){
                    _instance = new T();
                }
            }
            }
            return _instance;
        }
    }
}
