/*
 * Watches its own UIPanel every frame. Once the clip offset moves beyond 150 units in either
 * direction, it destroys every child of the UIGrid child and snaps the panel and its clip offset
 * back to zero.
 */
using UnityEngine;

public class SelectHeroTest : MonoBehaviour 
{
	private UIPanel panel;
	// Use this for initialization
	void Start () 
	{
		panel = gameObject.GetComponent<UIPanel>() as UIPanel;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(panel != null)
		{
			if(panel.clipRange.x > 150 || panel.clipRange.x < -150)
			{
				Transform grid = gameObject.transform.FindChild("UIGrid");
				if(grid)
				{
					int count = grid.GetChildCount();
					for(int i = 0; i < count; ++i)
					{
						Transform tf = grid.GetChild(i);
						if(tf)
						{
							Destroy(tf.gameObject);
						}
					}
				}
				transform.localPosition = new Vector3(0, 0, 0);
				panel.clipRange = new Vector4(0, 0, panel.clipRange.z, panel.clipRange.w);
			}
		}
	}
}
