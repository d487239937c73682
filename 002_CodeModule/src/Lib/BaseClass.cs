/*
 * Provides a lazily created, per-type singleton. T needs a public parameterless constructor, and
 * every call for the same T returns the same object.
 */
namespace Code.Module.Lib
{
    public class BaseClass<T> where T : class, new()
    {

        private static readonly object syslock = new object();
        private static T _instance;

        public static T getInstance()
        {
            if (_instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each creating an instance.
                lock (syslock)
                {
                    if (_instance == null)
                    {
                        _instance = new T();

                    }
                }
            }
            return _instance;
        }



    }
}
