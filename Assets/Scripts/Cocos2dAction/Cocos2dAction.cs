/*
 * Turns left-mouse and first-touch presses and releases into a SendMessage on the same GameObject
 * plus delayed messages to configured receivers. TriggerOnMouseOrTouchInput polls input each
 * frame, and SignalSender starts one coroutine per ReceiverItem on the triggering behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandleInputMsg : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnMouseOrTouchDown()
	{
	}
	
	void OnMouseOrTouchUp()
	{
	}
}

[System.Serializable]
public class ReceiverItem
{
	public GameObject receiver;
	public string action = "OnSignal";
	public float delay;
	
	/// <summary>
	/// The sender argument is not used here; a receiver destroyed during the delay tests false and
	/// gets no message.
	/// </summary>
	public IEnumerator SendWithDelay(MonoBehaviour sender)
	{
		yield return new WaitForSeconds (delay);
		if (receiver)
		{
			receiver.SendMessage (action);
		}
	}
}

[System.Serializable]
public class SignalSender
{
	public ReceiverItem[] receivers;
	
	public void SendSignals(MonoBehaviour sender)
	{
		for (int i = 0; i < receivers.Length; ++i)
		{
			// The coroutines run on sender, so they end early if its GameObject is deactivated or
			// destroyed.
			sender.StartCoroutine(receivers[i].SendWithDelay(sender));
		}
	}
}

public class TriggerOnMouseOrTouchInput : MonoBehaviour
{
	public SignalSender MouseOrTouchDownSignals;
	public SignalSender MouseOrTouchUpSignals;
	
	private bool state = false;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While any touch exists, only touch 0 is read and the mouse is ignored; mouse buttons
		// count only with no touches.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch (0).phase == TouchPhase.Began)
			{
				SendMessage ("OnMouseOrTouchDown", SendMessageOptions.DontRequireReceiver);
				MouseOrTouchDownSignals.SendSignals (this);
			}
			else if (Input.GetTouch (0).phase == TouchPhase.Ended)
			{
				SendMessage ("OnMouseOrTouchUp", SendMessageOptions.DontRequireReceiver);
				MouseOrTouchUpSignals.SendSignals (this);
			}
		}
		else if (Input.GetMouseButtonDown (0))
		{
			SendMessage ("OnMouseOrTouchDown", SendMessageOptions.DontRequireReceiver);
			MouseOrTouchDownSignals.SendSignals (this);
		}
		else if (Input.GetMouseButtonUp (0))
		{
			SendMessage ("OnMouseOrTouchUp", SendMessageOptions.DontRequireReceiver);
			MouseOrTouchUpSignals.SendSignals (this);
		}
	}
}
