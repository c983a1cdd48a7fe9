using UnityEngine;

    /// <summary>
    /// Inherit from this base class to create a singleton.
    /// e.g. public class MyClassName : Singleton<MyClassName> {}
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : UnityEngine.MonoBehaviour
    {
        protected static T instance;


        /// <summary>
        /// Access singleton instance through this propriety.
        /// </summary>
        public static T Instance
        {
            get
            {
                // Unity's overloaded null check also catches a destroyed component, so a destroyed
                // instance gets replaced.
                if (instance == null)
                {
                    // Search for existing instance.
                    instance = (T)FindObjectOfType(typeof(T));

                    // Create new instance if one doesn't already exist.
                    if (instance == null)
                    {
                        // Need to create a new GameObject to attach the singleton to.
                        var singletonObject = new GameObject(typeof(T).ToString());
                        // The created object is named after the type, and nothing here keeps it
                        // alive across scene loads.
                        instance = singletonObject.AddComponent<T>();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Called by the boot (SimpleInitialize) before the manager is used; managers load their data here.
        /// </summary>
        public virtual void Initialize()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
