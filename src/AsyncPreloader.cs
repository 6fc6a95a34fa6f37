/*
 * Supplies start-screen content. The StartScreenLoader constructor loads a prefab at a fixed
 * resource path, takes its StartScreenContext component and copies the advice texts, loading
 * images and logos into lists. Each Update call advances the advice and image cursors one step,
 * wrapping round, and publishes the picks through CurrentAdvice and CurrentLoadingScreen. NextLogo
 * hands each logo out once, in stored order. If the prefab or component is absent the lists stay
 * null, and the accessors then yield an empty string, null and a count of zero.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AsyncLoadImage
{
    public Sprite sprite;
    [Multiline]
    public string description = "Description";
    [NonLocalizable]
    public string name;
}

[System.Serializable]
public class ScreenLogo
{
    public Sprite sprite;
    [NonLocalizable]
    public string name;
}

public class StartScreenLoader
{
    /// <summary>
    /// Cursor into _adviceList. NextAdvice returns the item here and then steps it, so it points at
    /// the next item to show.
    /// </summary>
    private int _adviceIndex = 0;
    private readonly List<string> _adviceList;

    private int _imageIndex = 0;
    private readonly List<AsyncLoadImage> _imageList;
    
    private readonly List<ScreenLogo> _screenLogoList;
    public AnimationCurve animationCurveLogo;

    public float showLogoTime;

    public string credits;

	public StartScreenLoader()
    {
        GameObject go = Preloader.LoadGameObject("Database/System/StartScreenContent");
        if (go == null) {
            return;
        }

        StartScreenContext gContext = go.GetComponent<StartScreenContext>();
        if (gContext == null) {
            return;
        }

        _adviceList = new List<string>(gContext.adviceList);

		// Advice and images pass through RndPermutation before use. The logo list below does not,
		// so logos keep their authored order.
		_adviceList.RndPermutation();

        _imageList = new List<AsyncLoadImage>(gContext.imageArray);

		_imageList.RndPermutation();

        _screenLogoList = new List<ScreenLogo>(gContext.screenLogoArray);

        animationCurveLogo = gContext.screenLogoCurve;
        showLogoTime = gContext.showTime;
        credits = gContext.credits;
	}

	public string CurrentAdvice {
		get; private set;
	}

    public AsyncLoadImage CurrentLoadingScreen {
        get; private set;
    }

    public int ScreenLogosCount {
        get { return (_screenLogoList == null) ? 0 : _screenLogoList.Count; }
    }

    public void Update()
    {
        CurrentAdvice = NextAdvice();
        CurrentLoadingScreen = NextAsyncImage();
    }

    /// <summary>
    /// Removes and returns the first logo, so each logo is handed out once and ScreenLogosCount
    /// falls by one per call. Returns null once all are used.
    /// </summary>
    public ScreenLogo NextLogo()
    {
        if (_screenLogoList.Count == 0) {
            return null;
        }

        ScreenLogo item = _screenLogoList[0];

        _screenLogoList.Remove(item);

        return item;
    }

    private string NextAdvice()
    {
        if (_adviceList != null) {

            string item = _adviceList[_adviceIndex];

            _adviceIndex++;
            
            // Wraps the cursor: with three items and the index at 2, item 2 is returned and the
            // index goes to 3, then back to 0.
            if (_adviceIndex >= _adviceList.Count) {
                _adviceIndex = 0;
            }
            
            return item;
        }

        return string.Empty;
    }

    private AsyncLoadImage NextAsyncImage()
    {
        if (_imageList != null) {

            AsyncLoadImage item = _imageList[_imageIndex];

            _imageIndex++;

            if (_imageIndex >= _imageList.Count) {
                _imageIndex = 0;
            }

            return item;
        }

        return null;
            
    }
}
