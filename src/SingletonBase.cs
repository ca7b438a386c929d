using UnityEngine;

public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour {
	//This is a generic singleton for classes which need to exist, 
	//Attempt early in game creation if necessary
	protected static T instance;
	public static T Instance {
			get {
				if(instance == null) {
					// The instance is looked up lazily. If none exists, the component is added to
					// an object named "Manager", which is created when missing.
					instance = (T)FindObjectOfType(typeof(T));
					if(instance == null) {
						Debug.LogWarning("The manager you're attempting to access does not exist.  Creating a new one.  This can lead to undesired results.");
						if(GameObject.Find("Manager") != null) {
							instance = GameObject.Find("Manager").AddComponent<T>();
						} else {
							instance = new GameObject("Manager").AddComponent<T>();
						}
					}
				}
				return instance;
			}
		}
}
