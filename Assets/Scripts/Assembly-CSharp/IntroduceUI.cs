/*
 * Plays an intro comic as a timed slideshow: panels from one of five page arrays are instantiated
 * one at a time into the Slot child, placed, and faded in. DoShowComic loops forever, waiting a
 * per-panel delay before each call to showNextComic, and nextBtnClick lets the player skip the
 * wait. showNextComic holds all progress in pageIndex and comicIndex. It turns the page when a
 * page's panels run out and closes the UI after page 2 or page 4, so a run started at 0 covers
 * pages 0 to 2 and one started at 3 covers pages 3 and 4.
 */
using UnityEngine;
using System.Collections;

public class IntroduceUI : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait before the panel at each comicIndex. Entry 0 is used only before the very
    /// first panel of a run, because page turns happen inside showNextComic after a wait; every
    /// later wait is 7 s.
    /// </summary>
    private float[] delay = new float[16] { 0,7,7,7,7,7,7,7,7,7,7,7,7,7,7,7};
    GameObject comic;
    public GameObject[] comicPage1;
    public GameObject[] comicPage2;
    public GameObject[] comicPage3;
    public GameObject[] comicPage4;
    public GameObject[] comicPage5;
    public GameObject[] curPageComics;
    public int comicIndex;
    public int pageIndex;
    public int beginPage;
	void Start ()
    {
        // Selects the starting page's panel array; a beginPage outside 0 to 4 leaves curPageComics
        // unchanged.
        pageIndex = beginPage;
        comicIndex = 0;
        switch (pageIndex)
        {
            case 0:
                curPageComics = comicPage1;
                break;
            case 1:
                curPageComics = comicPage2;
                break;
            case 2:
                curPageComics = comicPage3;
                break;
            case 3:
                curPageComics = comicPage4;
                break;
            case 4:
                curPageComics = comicPage5;
                break;
        }
        // Started by name so that nextBtnClick can stop it with StopCoroutine(string), which only
        // stops coroutines started that way.
        StartCoroutine("DoShowComic");
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void nextBtnClick()
    {

        // Restarting the timer after showing the panel gives the new panel a full delay instead of
        // the remainder of the old one.
        StopCoroutine("DoShowComic");
        showNextComic();
        StartCoroutine("DoShowComic");
    }

    private void showNextComic()
    {
        // Runs once the current page's panels are all shown. Pages 2 and 4 end the intro instead
        // of turning the page, and the return skips showing any panel.
        if (comicIndex >= curPageComics.Length)
        {
            if (pageIndex == 2 || pageIndex == 4)
            {
                Globals.Instance.GUIListener.onIntroduceUIShow(false,(int)ONLY_SHOW_UI.CLOSE);
                Globals.Instance.GUIListener.newGuideUI.OnStep();
                Utility.DebugLog(" introduce over pageindex  = " + pageIndex,this);
                return;
            }
            pageIndex++;
            comicIndex = 0;
            // Removes the previous page's panels from Slot before the new page's first panel is
            // added.
            clearPageComics();
            switch (pageIndex)
            {
                case 0:
                    curPageComics = comicPage1;
                    break;
                case 1:
                    curPageComics = comicPage2;
                    break;
                case 2:
                    curPageComics = comicPage3;
                    break;
                case 3:
                    curPageComics = comicPage4;
                    break;
                case 4:
                    curPageComics = comicPage5;
                    break;
            }
        }
        Transform slot = transform.Find("Slot");
        comic = Instantiate(curPageComics[comicIndex]) as GameObject;
        comic.transform.parent = slot.transform;
        // Fixed local position per (page, panel) pair; pairs not listed keep whatever local
        // position results from parenting.
        if (pageIndex == 0 && comicIndex == 0)
        {
            comic.transform.localPosition = new Vector3(0, 480, -1);
        }
        else if (pageIndex == 0 && comicIndex == 1)
        {
            comic.transform.localPosition = new Vector3(-320, 50, -1);
        }
        else if (pageIndex == 0 && comicIndex == 2)
        {
            comic.transform.localPosition = new Vector3(320, 68, -1);
        }
        else if (pageIndex == 0 && comicIndex == 3)
        {
            comic.transform.localPosition = new Vector3(0, -480, -1);
        }
        else if (pageIndex == 0 && comicIndex == 4)
        {
            comic.transform.localPosition = new Vector3(0, 0, -1);
        }
        else if (pageIndex == 1 && comicIndex == 0)
        {
            comic.transform.localPosition = new Vector3(0, 480, -1);
        }
        else if (pageIndex == 1 && comicIndex == 1)
        {
            comic.transform.localPosition = new Vector3(-312, 40, -1);
        }
        else if (pageIndex == 1 && comicIndex == 2)
        {
            comic.transform.localPosition = new Vector3(317, 20, -1);
        }
        else if (pageIndex == 1 && comicIndex == 3)
        {
            comic.transform.localPosition = new Vector3(-317, -283, -1);
        }
        else if (pageIndex == 1 && comicIndex == 4)
        {
            comic.transform.localPosition = new Vector3(318, -301, -1);
        }
        else if (pageIndex == 2 && comicIndex == 0)
        {
            comic.transform.localPosition = new Vector3(0, 0, -1);
        }
        else if (pageIndex == 2 && comicIndex == 1)
        {
            comic.transform.localPosition = new Vector3(0, 0, -1);
        }
        else if (pageIndex == 3 && comicIndex == 0)
        {
            comic.transform.localPosition = new Vector3(0, 480, -1);
        }
        else if (pageIndex == 3 && comicIndex == 1)
        {
            comic.transform.localPosition = new Vector3(0, 13, -1);
        }
        else if (pageIndex == 3 && comicIndex == 2)
        {
            comic.transform.localPosition = new Vector3(0, -480, -1);
        }
        else if (pageIndex == 4 && comicIndex == 0)
        {
            comic.transform.localPosition = new Vector3(0, 0, -1);
        }
        else if (pageIndex == 4 && comicIndex == 1)
        {
            comic.transform.localPosition = new Vector3(0, 0, -1);
        }

        // Music changes at the first panel of pages 0, 1 and 3 and at the second panel of page 3.
        if (pageIndex == 0 && comicIndex == 0)
        {
            Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.MainPageSound);
        }
        if (pageIndex == 1 && comicIndex == 0)
        {
            Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.ComicBattle);
        }
        if (pageIndex == 3 && comicIndex == 0)
        {
            Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.ComicBattle);
        }
        if (pageIndex == 3 && comicIndex == 1)
        {
            Globals.Instance.SoundManager.NotifySoundSwitch(SoundManager.SoundType.ComicLose);
        }

        UISprite sp = comic.GetComponent<UISprite>();
        Utility.DebugLogWarning(" introduce change comic to page:" + pageIndex + "comicindex:" + comicIndex, this);
        // Panel 5 of page 0 scales to 450 x 518 over 1.5 s with easeInBack instead of fading;
        // every other panel fades in.
        if (pageIndex == 0 && comicIndex == 5)
        {
            Utility.DebugLogWarning("DoScaleIn", null);
            sp.transform.localScale = new Vector3(1350, 1554);
            System.Collections.Hashtable args = new System.Collections.Hashtable();
            args.Add("x", 450);
            args.Add("y", 518);
            args.Add("time", 1.5);
            args.Add("easetype", iTween.EaseType.easeInBack);
            iTween.ScaleTo(comic, args);
        }
        else
        {
            StartCoroutine(DoFadeIn(sp));
        }
        // Advanced after display, so the next timer wait reads the delay for the upcoming index.
        comicIndex++;
    }

    /// <summary>
    /// Ramps alpha with elapsed time, for example 0.5 at half a second, and stops just after one
    /// second. The null check covers a panel destroyed mid-fade.
    /// </summary>
    IEnumerator DoFadeIn(UISprite sp)
    {
        float time = 0;
        bool fadeOK = true;
        sp.alpha = 0;
        while (fadeOK)
        {
            time += Time.deltaTime;
            if (time > 1.0f)
            {
                fadeOK = false;
            }

            if (sp != null)
            {
                sp.alpha = time;
            }
            yield return 0;
        }
        yield return 0;
    }

    IEnumerator DoShowComic()
    {
        while(true)
        {
            Utility.DebugLogWarning("pageindex="+pageIndex+" comicIndex="+comicIndex, null);
            // On pages 2 and 4 the second panel follows the first after only 1 s.
            if ((pageIndex == 2 && comicIndex == 1) || (pageIndex == 4 && comicIndex == 1))
                yield return new WaitForSeconds(1.0f);
            else
                yield return new WaitForSeconds(delay[comicIndex]);

            showNextComic();
            Utility.DebugLogWarning("----------delay[" + comicIndex + "]=" + delay[comicIndex], null);
        }
    }

    /// <summary>
    /// Destroys every UISprite on Slot or below it, which removes the current page's panels.
    /// </summary>
    public void clearPageComics()
    {
        Transform slot = transform.Find("Slot");
        UISprite[] comics = slot.GetComponentsInChildren<UISprite>();

        foreach (UISprite comic in comics)
        {
            Destroy(comic.gameObject);
        }

    }
}
