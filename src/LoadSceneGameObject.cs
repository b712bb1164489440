/*
 * On start, loads a named scene asynchronously with activation held back and reports a smoothed
 * progress to the callback. It waits at least _minWaitTime, then resets input state and lets the
 * scene activate.
 */
using UnityEngine;
using System.Collections;
public class LoadSceneGameObject : MonoBehaviour
{
    public string _sceneName;
    public UAiLoadSceneCallBack _progressCallBack;
    public float _minWaitTime = 0;

    public float _endTime;

    private AsyncOperation _async;
    public float _last = -1f;

    void Start()
    {
        _endTime = Time.realtimeSinceStartup + _minWaitTime;
        StartCoroutine(LoadScene(_sceneName));
    }

    IEnumerator LoadScene(string sceneName)
    {
        yield return 1;
        _async = Application.LoadLevelAsync(sceneName);
        _async.allowSceneActivation = false;
        yield return 1;
        float progress = 0;


        float passTime = Time.realtimeSinceStartup;

        // Unity holds progress at 0.9 while activation is blocked, so this loop ends when the
        // smoothed value reaches that. The step grows with time since passTime, which is never
        // moved: after 1 s each frame adds 10 × 0.0003 = 0.003. It only grows while it is not
        // ahead of the real progress.
        while (progress < 0.90f)
        {
            float d = Time.realtimeSinceStartup - passTime;
            while (d > 0.1f)
            {
                if (progress <= _async.progress)
                    progress += 0.0003f;
                d -= 0.1f;
            }
            if (_progressCallBack != null)
            {
                // Only changed values are reported.
                if (_last != progress)
                {
                    _last = progress;
                    _progressCallBack.Progress(progress);
                }  
            }
            yield return 1;
        }

        if (_progressCallBack != null)
            _progressCallBack.Progress((float)_async.progress);

        while (_endTime > Time.realtimeSinceStartup)
        {
            if (_progressCallBack != null)
                _progressCallBack.Progress(0.9f);
            yield return 1;
        }
        // Input registrations and flags are reset before activation, so the new scene starts with
        // an empty input chain.
        SceneManage.s_gamePush = false;
        InputControlService.Reset();
        InputAi.disable = false;
        _async.allowSceneActivation = true;
        if (_progressCallBack != null)
            _progressCallBack.Progress(1);
    }
}
