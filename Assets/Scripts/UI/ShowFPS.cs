/*
 * Keeps its GameObject alive across scene loads and zeroes its frame timer and counter on start.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    float m_timer = 0;
    int m_frameCounter = 0;
    float m_updateInterval = 0.2f;
    string fps = string.Empty;

	void Start () {
        m_timer = 0;
        m_frameCounter = 0;
        DontDestroyOnLoad(this.gameObject);
	}
}
