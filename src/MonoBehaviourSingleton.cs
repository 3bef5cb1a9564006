using UnityEngine;
 

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	/// <summary>
	/// Gets the instance of this object .
	/// </summary>
	/// <value>The instance.</value>
	public static T Instance {
		get {
			// Only logs a warning; the result is still null when no instance has woken.
			if (instance == null) {
                Debug.LogWarning("Called instance not found. Creating instance ...");
			}
			return instance;
		}
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected virtual void Awake()
	{
		// The first Awake claims the instance. A later duplicate destroys only this component, not
		// its GameObject. Subclasses that override Awake must call base.Awake().
		if(instance == null)
			instance = GetComponent<T>();
		else
			DestroyImmediate(this);
	}
}
