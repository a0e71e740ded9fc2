/*
 * Receives NGUI drag events and writes each drag delta to the debug log.
 */
using UnityEngine;

public class ItemVip : MonoBehaviour
{
	public delegate void OnDeltaChange(float delta);

	public OnDeltaChange m_OnDeltaChange;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnDrag(Vector2 delta)
	{
		Utility.DebugLog("delta:" + delta, this);
	}
}
