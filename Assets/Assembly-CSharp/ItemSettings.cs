/*
 * Drives one toggle row of the settings panel, either background music or sound effects. init
 * restores both settings from PlayerPrefs and chooses the row's title and check mark by index.
 * OnClick flips the chosen setting, updates the mark and writes the new value back to PlayerPrefs,
 * so it is kept across sessions.
 */
using UnityEngine;

public class ItemSettings : MonoBehaviour
{
	private enum E_Settings_Type
	{
		E_NONE,
		E_MUSIC,
		E_SE,
		_NUM
	}

	public UILabel m_titleName;

	public UISprite m_imgMark;

	private E_Settings_Type type;

	private SoundManager m_soundMgr;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void init(int index)
	{
		LangManager langManager = Globals.Instance.LangManager;
		m_soundMgr = Globals.Instance.SoundManager;
		if (PlayerPrefs.HasKey("KDSG_MUSIC"))
		{
			// A stored 0 means music is off. Any other stored value, or no key at all, means music
			// is on.
			if (PlayerPrefs.GetInt("KDSG_MUSIC") == 0)
			{
				m_soundMgr.bSoundClosed = true;
			}
			else
			{
				m_soundMgr.bSoundClosed = false;
			}
		}
		else
		{
			m_soundMgr.bSoundClosed = false;
		}
		if (PlayerPrefs.HasKey("KDSG_SE"))
		{
			// Effects volume is stored as a float. It defaults to full volume when the key is
			// missing.
			NGUITools.soundVolume = PlayerPrefs.GetFloat("KDSG_SE");
		}
		else
		{
			NGUITools.soundVolume = 1f;
		}
		// Index 0 is the music row and index 1 the effects row. Any other index leaves type at
		// E_NONE, so OnClick changes nothing.
		if (index == 0)
		{
			type = E_Settings_Type.E_MUSIC;
			m_titleName.text = langManager.GetString(139);
			m_imgMark.gameObject.SetActiveRecursively(!m_soundMgr.bSoundClosed);
		}
		else if (index == 1)
		{
			type = E_Settings_Type.E_SE;
			m_titleName.text = langManager.GetString(140);
			m_imgMark.gameObject.SetActiveRecursively(NGUITools.soundVolume > 0f);
		}
	}

	private void OnClick()
	{
		if (type == E_Settings_Type.E_MUSIC)
		{
			// ControlBGM is called after the flag flips, so background music follows the new
			// setting at once.
			m_soundMgr.bSoundClosed = !m_soundMgr.bSoundClosed;
			m_soundMgr.ControlBGM();
			m_imgMark.gameObject.SetActiveRecursively(!m_soundMgr.bSoundClosed);
			PlayerPrefs.SetInt("KDSG_MUSIC", (!m_soundMgr.bSoundClosed) ? 1 : 0);
		}
		if (type == E_Settings_Type.E_SE)
		{
			// Effects volume is treated as an on/off switch: 0 becomes 1, and any non-zero volume
			// becomes 0.
			if (NGUITools.soundVolume == 0f)
			{
				NGUITools.soundVolume = 1f;
			}
			else
			{
				NGUITools.soundVolume = 0f;
			}
			m_imgMark.gameObject.SetActiveRecursively(NGUITools.soundVolume > 0f);
			PlayerPrefs.SetFloat("KDSG_SE", NGUITools.soundVolume);
		}
	}
}
