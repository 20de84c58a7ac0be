/*
 * Drives the loading screen between the menu and a level: it fades in, sets localized texts, picks
 * the scene to load and advances a fill bar and percentage label. Levels after the first two are
 * fetched through the tagged AssetsController. Its download, decompression and loading progress
 * fill the bar in bands of 0–0.5, 0.5–0.9 and 0.9–1. Scene activation is held back until the bar
 * shows 100% and the fade-out has played. Progress that stops changing triggers deletion of the
 * cached level files, an error message and a return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{

    /// <summary>
    /// Tag used to find the AssetsController object. It must be present both when this component
    /// wakes and throughout loading, since every lookup dereferences the result.
    /// </summary>
    private static readonly string assetsControllerString = "AssetsController";

    [Header("Common")]
    public Animator fadeAnim;
    public Image loadingFill;
    public Text loadingText;
    public GameObject fillArea;
    
    public GameObject regularObjects;
    public GameObject timeAttackObjects;
    public GameObject turnOnNetTextObjects;
    public GameObject errorWhileDownloadingTextObjects;

    public Text regularText1;
    public Text regularText2;

    public Text timeAttackText1;
    public Text timeAttackText2;

    public Text turnOnNetText1;
    public Text turnOnNetText2;

    public Text errorText1;
    public Text errorText2;
    
    private string fadeIn;
    private string fadeOut;

    private AsyncOperation asyncOperation;

    private bool downloadLevel = false;

    /// <summary>
    /// Scene number, which is the level index plus one. It is passed to DeleteLevel when a download
    /// stalls and is set only on the downloaded-level path.
    /// </summary>
    private int numberOfSceneToLoad;

    //For screen frozing
    private float errorTimer;
    /// <summary>
    /// Last progress value seen and the seconds it has stayed unchanged. Both stall checks share
    /// these fields, and errorBool keeps the error handling from running more than once.
    /// </summary>
    private float previousProgress;
    private bool errorBool = false;

    private AssetsController assetController;

    private void Awake()
    {
        // Ads are requested here only during the first game of the first app start.
        if(GeneralSettings.gamesInSession == 0 && GeneralSettings.numberOfAppStarts == 1)
        {
            BannerAndInterstital.Instance.LoadAds();
        }

        assetController = GameObject.FindGameObjectWithTag(assetsControllerString).GetComponent<AssetsController>();

        fadeIn = "FadeIn";
        fadeOut = "FadeOut";

        // An Animator on an inactive object does not run, so the fade overlay's parent is enabled
        // before the trigger is set.
        if (!fadeAnim.transform.parent.gameObject.activeInHierarchy)
        {
            fadeAnim.transform.parent.gameObject.SetActive(true);
        }
        fadeAnim.SetTrigger(fadeIn);

        loadingText.text = LanguageManager.loading + "... ";

        regularText1.text = LanguageManager.regularText1FTD;
        regularText2.text = LanguageManager.regularText2;

        turnOnNetText1.text = LanguageManager.turnOnNetText1;
        turnOnNetText2.text = LanguageManager.turnOnNetText2;

        errorText1.text = LanguageManager.errorText1;
        errorText2.text = LanguageManager.errorText2;

        FontManager.Instance.ChangeFontForThai();
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Loading());
        GC.Collect();
    }

    public void SetAsyncOperation(AsyncOperation operation)
    {
        asyncOperation = operation;
    }


    //Loading scenes function
    public IEnumerator Loading()
    {
        // One-second pause before any scene load starts, leaving time for the fade-in.
        yield return new WaitForSeconds(1f);

        if (!Variables.isLoadingFromGame)
        {
            //Loading Tutorial
            if (GeneralSettings.isTutorial == 0)
            {
                downloadLevel = false;
                asyncOperation = SceneManager.LoadSceneAsync("Tutorial");
            }
            //Loading regular game
            else if (GeneralSettings.currentWorld == 0)
            {
                //if we need to download the level
                if (GeneralSettings.currentLevel < 2 || Variables.testLocalLevelStatic)
                {
                    // Level indexes 0 and 1 are built-in scenes, and the test flag forces a local
                    // load; every later level is downloaded.
                    downloadLevel = false;
                }
                else
                {
                    downloadLevel = true;
                }

                regularObjects.SetActive(true);

                if (GeneralSettings.currentLevel == 0)
                {
                    asyncOperation = SceneManager.LoadSceneAsync("Level 1");
                }
                else if (GeneralSettings.currentLevel == 1)
                {
                    asyncOperation = SceneManager.LoadSceneAsync("Level 2");
                }
                else
                {
                    // Scene names are one-based: currentLevel 4 gives numberOfSceneToLoad 5 and
                    // scene "Level 5".
                    numberOfSceneToLoad = GeneralSettings.currentLevel + 1;
                    if (!Variables.testLocalLevelStatic)
                    {
                        //first we check if we should...
                        //while we are checking, we should wait
                        while (!GameObject.FindGameObjectWithTag(assetsControllerString).GetComponent<AssetsController>().GetCheckingDone())
                        {
                            // Waits frame by frame until the AssetsController reports its current
                            // check finished, and only then starts CheckAsset for this level.
                            yield return null;
                        }

                        //... and then we auto check it
                        StartCoroutine(GameObject.FindGameObjectWithTag(assetsControllerString).GetComponent<AssetsController>().CheckAsset(true, Enums.TypeOfFilesForDownload.SCENE, GeneralSettings.currentLevel + 1));
                        // No scene load is started yet; the level arrives through CheckAsset, and
                        // it is loaded by name further down once the AssetsController's progress
                        // completes.
                        asyncOperation = null;
                    }
                    else
                    {
                        asyncOperation = SceneManager.LoadSceneAsync("Level " + (GeneralSettings.currentLevel + 1));
                    }
                }


            }
        }
        else
        {
            // Returning from a level: the flag is cleared and the scene asset bundle unloaded
            // before the menu scene loads.
            Variables.isLoadingFromGame = false;
            GameObject.FindGameObjectWithTag(assetsControllerString).GetComponent<AssetsController>().UnloadSceneAssetBundle();

            asyncOperation = SceneManager.LoadSceneAsync(Variables.menuSceneString);
        }

        if (asyncOperation != null)
        {
            // Holds activation so the new scene does not replace this one until the bar and
            // fade-out finish at the end of this coroutine.
            asyncOperation.allowSceneActivation = false;
        }

        if (downloadLevel)
        {

            while ( GameObject.FindGameObjectWithTag(assetsControllerString).GetComponent<AssetsController>().downloadingProgress != 1)
            {
                // Download progress fills only the first half of the bar: progress 0.6 gives fill
                // 0.3 and the label 30%.
                loadingFill.fillAmount = GameObject.FindGameObjectWithTag(assetsControllerString).GetComponent<AssetsController>().downloadingProgress / 2f;
                loadingText.text = string.Format(LanguageManager.downloading + "... " + ( GameObject.FindGameObjectWithTag(assetsControllerString).GetComponent<AssetsController>().downloadingProgress/2f * 100).ToString("F0") + "%");
                yield return null;
            }
           
        }


        //Loading Animation
        if (loadingFill.fillAmount == 0)
        {
            // Runs only while the bar is still empty, as the non-download paths leave it; ramps
            // toward half in 0.05 steps, one per frame.
            for (float i = 0; i < 0.5f; i += 0.05f)
            {
                loadingFill.fillAmount = i;
                loadingText.text = string.Format(LanguageManager.loading + "... " + (i * 100).ToString("F0") + "%");
                yield return null;
            }
        }




        //This part is for Storage downloading and decompressing - but not for Load scene from StreamingAssets
        if (downloadLevel)
        {
            while (assetController.decompressionProgress < 100)
            {
                // Decompression progress runs 0 to 100 and maps onto 0.5–0.9: a value of 50 gives
                // 0.5 + 0.2 = 0.7, shown as 70%.
                loadingFill.fillAmount = 0.5f + (assetController.decompressionProgress / 100f * 0.4f);
                loadingText.text = string.Format(LanguageManager.loading + "... " + (loadingFill.fillAmount * 100).ToString("F0") + "%");

                //For screen freeze check
                if (previousProgress == assetController.decompressionProgress)
                {
                    // Unchanged progress accumulates frame time; once more than 7 seconds pass
                    // without change, the download counts as stalled.
                    if (errorTimer <= 7)
                    {
                        errorTimer += Time.deltaTime;
                    }
                    else
                    {
                        if (errorBool == false)
                        {
                            errorBool = true;
                            // Removes this level's cached compressed and decompressed files, shows
                            // the error group and sets the AssetsController's checkingDone flag,
                            // then returns to the menu after two seconds.
                            DeleteLevel(numberOfSceneToLoad);
                            TurnOnErrorWhileDownloadingText();
                            assetController.checkingDone = true;
                            yield return new WaitForSeconds(2f);
                            LoadBackToMenu();
                        }

                    }
                }
                else
                {
                    // Any change resets the stall timer and records the new value for the next
                    // frame's comparison.
                    errorTimer = 0;
                    previousProgress = assetController.decompressionProgress;
                }
                yield return null;
            }
            while (assetController.loadingProgress != 1)
            {
                loadingFill.fillAmount = loadingFill.fillAmount + assetController.loadingProgress * (loadingFill.fillAmount / 0.9f);
                loadingText.text = string.Format(LanguageManager.loading + "... " + (loadingFill.fillAmount * 100).ToString("F0") + "%");
                //For screen freeze check
                if (previousProgress == assetController.loadingProgress)
                {
                    // Same stall rule, applied to the 0–1 loading progress; previousProgress still
                    // holds the last decompression value when this loop starts.
                    if (errorTimer <= 7)
                    {
                        errorTimer += Time.deltaTime;
                    }
                    else
                    {
                        if (errorBool == false)
                        {
                            errorBool = true;
                            DeleteLevel(numberOfSceneToLoad);
                            TurnOnErrorWhileDownloadingText();
                            assetController.checkingDone = true;
                            yield return new WaitForSeconds(2f);
                            LoadBackToMenu();
                        }
                    }
                }
                else
                {
                    errorTimer = 0;
                    previousProgress = assetController.loadingProgress;
                }
                yield return null;
            }
        }
        else
        {
            // Without a download, the middle band is animated from 0.5 up to about 0.9 in 0.05
            // steps.
            for (float i = 0.5f; i <= 0.9f; i += 0.05f)
            {
                loadingFill.fillAmount = i;
                loadingText.text = string.Format(LanguageManager.loading + "... " + (i * 100).ToString("F0") + "%");
                yield return null;
            }
        }

        //If we load it from StreamingAssets
        if(asyncOperation == null)
        {
            // Downloaded levels are loaded by name here, after the AssetsController's loading
            // progress has reached 1; activation is again held back.
            asyncOperation = SceneManager.LoadSceneAsync("Level " + (GeneralSettings.currentLevel + 1));
            asyncOperation.allowSceneActivation = false;
        }

        //Loading end animations
        for (float i = 0.9f; i < 1; i += 0.02f)
        {
            // Final band from 0.9 toward 1 in 0.02 steps, one per frame.
            loadingFill.fillAmount = i;
            loadingText.text = string.Format(LanguageManager.loading + "... " + (i * 100).ToString("F0") + "%");
            yield return null;
        }

        downloadLevel = false;

        //End of loading
        loadingText.text = string.Format(LanguageManager.loading + "... 100%");
        yield return new WaitForSeconds(0.5f);
        fadeAnim.transform.parent.gameObject.SetActive(true);
        // The fade-out gets one second before the held scene is allowed to activate.
        fadeAnim.SetTrigger(fadeOut);
        yield return new WaitForSeconds(1f);
        asyncOperation.allowSceneActivation = true;
    }

    //Errors
    public void TurnOnErrorWhileDownloadingText()
    {
        // Hides both loading text groups so that only the error group is visible.
        regularObjects.SetActive(false);
        timeAttackObjects.SetActive(false);
        errorWhileDownloadingTextObjects.SetActive(true);
    }

    public void TurnOnNetText()
    {
        regularObjects.SetActive(false);
        timeAttackObjects.SetActive(false);
        turnOnNetTextObjects.SetActive(true);
    }

    public void LoadBackToMenu()
    {
        // Started by name, so the coroutine method's name must stay as written.
        StartCoroutine("LoadBackToMenuCoroutinue");
    }

    IEnumerator LoadBackToMenuCoroutinue()
    {
        // The menu load starts immediately but activates only after the one-second fade-out.
        asyncOperation = SceneManager.LoadSceneAsync(Variables.menuSceneString);

        if(asyncOperation != null)
        {
            asyncOperation.allowSceneActivation = false;
        }

        fadeAnim.transform.parent.gameObject.SetActive(true);
        fadeAnim.SetTrigger(fadeOut);
        yield return new WaitForSeconds(1f);

        asyncOperation.allowSceneActivation = true;
    }

    void OnDisable()
    {
        // Forces a garbage collection when the loading screen is disabled, as Start also does when
        // loading begins.
        GC.Collect();
    }

    void DeleteLevel(int level)
    {
        // Deletes every file in either temporary cache folder whose path contains "Level " plus
        // the number, for example "Level 5".
        if (System.IO.Directory.Exists(Application.temporaryCachePath + "/ScenesCompressed"))
        {
            string[] files = System.IO.Directory.GetFiles(Application.temporaryCachePath + "/ScenesCompressed");
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].Contains("Level " + level))
                {
                    File.Delete(files[i]);
                }
            }
        }

        if (System.IO.Directory.Exists(Application.temporaryCachePath + "/ScenesDecompressed"))
        {
            string[] files = System.IO.Directory.GetFiles(Application.temporaryCachePath + "/ScenesDecompressed");

            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].Contains("Level " + level))
                {
                    File.Delete(files[i]);
                }

            }

        }
    }
}
