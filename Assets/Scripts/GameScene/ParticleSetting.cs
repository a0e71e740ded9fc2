using UnityEngine;

public class ParticleSetting : MonoBehaviour {
    /// <summary>
    /// socketName is only stored. This component does nothing of its own.
    /// </summary>
    public string socketName;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
