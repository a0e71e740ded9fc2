// The game's own LangManager (missing from the first commit): the texts the screens show, by id, from Resources/Lang/strings.txt
// (one "id<TAB>text" a line; "\n" in a text is a line break; {0}, {1}... take the arguments of GetStringWithArgs).
using System.Collections.Generic;
using UnityEngine;

public class LangManager
{
    private Dictionary<int, string> m_Strings = new Dictionary<int, string>();

    public LangManager()
    {
        TextAsset asset = (TextAsset)Globals.Instance.BundleManager.LoadResource("Lang", "strings.txt");
        // On a file with CRLF line ends, splitting on '\n' leaves a '\r' at the end of each line,
        // which is trimmed below.
        foreach (string line in asset.text.Split('\n'))
        {
            int tab = line.IndexOf('\t');
            int id;
            // Lines with no tab, an empty id or a non-numeric id are skipped. A later line with
            // the same id replaces the earlier one.
            if (tab > 0 && int.TryParse(line.Substring(0, tab), out id))
            {
                // The two characters backslash and n in the file become a real line break.
                m_Strings[id] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
        }
    }

    public string GetString(int id)
    {
        string text;
        // An unknown id yields an empty string rather than an error.
        return m_Strings.TryGetValue(id, out text) ? text : string.Empty;
    }

    public string GetStringWithArgs(int id, params string[] args)
    {
        // string.Format throws a FormatException if the text uses {n} with n not below
        // args.Length.
        return string.Format(GetString(id), args);
    }
}

// Ids of texts named by the screens that took them from another table.
public enum StringIndex
{
    /// <summary>
    /// Members count up from 300 (common_text_20 is 301), so inserting or reordering one shifts
    /// every later id.
    /// </summary>
    common_text_19 = 300,
    common_text_20,
    common_text_21,
    common_text_75,
    common_text_76,
    common_text_84,
    common_text_85,
    BATTTLE_TEXT_02,
    STR_Col_ATTACK,
    STR_Col_GRADUP,
    STR_Col_LEADERSHIP,
    STR_Col_LEVEL,
    STR_Col_LIFE,
    STR_Col_STRENGTH,
}

public class LangTable
{
    public enum LK
    {
        /// <summary>
        /// Members count up from 400, so inserting or reordering one shifts every later id.
        /// </summary>
        TH_BarrackText1 = 400,
        TH_OrdnanceText1,
        TH_CouncilText1,
        TH_WallText1,
        Desc_Mine_Select,
        TH_BarrackText2,
        TH_OrdnanceText2,
        TH_CouncilText2,
        TH_WallText2,
        Desc_Mine_Select2,
        Bulletin_Title,
        PVP_Tip1,
    }
}
