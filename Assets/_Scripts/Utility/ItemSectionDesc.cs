/*
 * Holds a title label and a description label, with no behaviour.
 */
using UnityEngine;

public class ItemSectionDesc : MonoBehaviour
{
	public UILabel title;

	public UILabel desc;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
