/*
 * Plays the startup sequence: the black overlay fades out, the logo fades in, then a pulsing
 * status line steps through loading messages before inviting a tap. UI input is disabled for the
 * whole sequence and only re-enabled at the end. The two public Open methods are the exits from
 * this panel.
 */
using static Utils;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PanelIntro : sDefaultPanel
{
    [SerializeField]
    private Image blackScreen;

    [SerializeField]
    private Text loadingText;

    [SerializeField]
    private Image logo;

    private Coroutine cour;

    public override void Init()
    {
        base.Init();
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Intro");
        StartCoroutine(Intro());
    }

    public void OpenWhatNewPanel()
    {
        UISystem.OpenPanel<PanelWhatNew>();
    }

    public void OpenMainMenu()
    {
        UISystem.OpenPanel<PanelMain>();
    }

    /// <summary>
    /// Each fade changes alpha by Time.deltaTime per frame, so it lasts about one second whatever
    /// the frame rate, and may end slightly past 0 or 1.
    /// </summary>
    private IEnumerator Intro()
    {
        UISystem.EnableUIInteractive(false);
        var color = Color.black;

        //fade out black screen
        blackScreen.color = color;
        while (color.a > 0)
        {
            color.a -= Time.deltaTime;
            blackScreen.color = color;
            yield return Yielder.waitForEndOfFrame;
        }

        //fade in logo
        color = Color.white;
        color.a = 0;
        while (color.a < 1)
        {
            color.a += Time.deltaTime;
            logo.color = color;
            yield return Yielder.waitForEndOfFrame;
        }

        //flash text 
        cour = StartCoroutine(FlashText());
        loadingText.text = "Loading Monsters...";
        yield return Yielder.GetTimeYielder(1.3f);
        loadingText.text = "Loading Maps...";
        yield return Yielder.GetTimeYielder(1.3f);
        loadingText.text = "Loading Character Infos...";
        yield return Yielder.GetTimeYielder(1.3f);
        loadingText.text = "Final load...";
        yield return Yielder.GetTimeYielder(1.6f);

        yield return Yielder.GetTimeYielder(0.4f);
        loadingText.text = "Tap to continue...";
        UISystem.EnableUIInteractive(true);
    }

    /// <summary>
    /// Alpha starts at 0 and rises at 1.3 per second. The direction flips only after a step has
    /// crossed 1 or 0.5, so afterwards it pulses between roughly 0.5 and 1, each half swing taking
    /// about 0.38 seconds. The loop never ends on its own.
    /// </summary>
    private IEnumerator FlashText()
    {
        float sideSpeed = 1.3f;
        int side = 1;

        
        var color = Color.white;
        color.a = 0;
        while (true)
        {
            if (side == 1)
            {
                if (color.a > 1)
                {
                    side = -1;
                }
            }
            else
            {
                if (color.a < 0.5f)
                {
                    side = 1;
                }
            }
            color.a += side * sideSpeed * Time.deltaTime;
            loadingText.color = color;
            yield return Yielder.waitForEndOfFrame;
        }
    }
}
