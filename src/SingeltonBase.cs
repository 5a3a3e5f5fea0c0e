using UnityEngine;

/// <summary>
/// Base class to create singleton objects. Used for 'static' z-objects.
/// Only derives from MonoBehaviour, override the Awake method to initialize.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{

	private static T _instance;
	
	public static T Instance
    {
        get
        {
            // Uses an instance already in the scene first. Otherwise it creates a hidden object
            // that is not saved with the scene.
            if (_instance == null)
			{
                _instance = FindObjectOfType(typeof(T)) as T;
               if (_instance == null)
                {
          	    	GameObject singletonObj = new GameObject();
			    	singletonObj.hideFlags = HideFlags.HideAndDontSave;
					_instance = singletonObj.AddComponent(typeof(T)) as T;
				}
			}
            return _instance;
        }
    }
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		
		// The first instance wins and any later duplicate object is destroyed.
		if (_instance == null)
		{
			_instance = this as T;
		}
		else if (_instance != this)
		{
			Destroy(gameObject);
		}
	}
}
