/*
 * Gives each type T one lazily created shared instance, built with its parameterless constructor
 * on the first Instance read.
 */
namespace GameClient
{
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}
