using UnityEngine;


public class BattleWinAnimationUI : MonoBehaviour
{   
	public UISprite		sword1;
	public UISprite		sword2;
	public UISprite		word;
	public UISprite		flag1;
	public UISprite		flag2;


	
	public BattleWinAnimationUI ()
	{
		
	}
	
	/// <summary>
	/// All five sprites start fully transparent; they stay hidden until something later raises
	/// their alpha.
	/// </summary>
	void	Awake()
	{
		sword1.alpha = 0;
		sword2.alpha = 0;
		word.alpha = 0;
		flag1.alpha = 0;
		flag2.alpha = 0;
	}
	
	// Use this for initialization
	void Start ()
	{
			
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
