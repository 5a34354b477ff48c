/*
 * Triggers the show animation only on stage 3 of stories mode. BeginShow sets Time.timeScale to 0,
 * and EndOfEvent or SkipCaution set it back to 1, so one of them must run or game time stays
 * frozen.
 */
using UnityEngine;

public class SkullCaution : MonoBehaviour
{
    [SerializeField] Animator _anim;
    readonly int _showHash = Animator.StringToHash("show");
    void Start()
    {
        if(GamePlayManager.Instance.TypeOfScene == SceneType.StoriesMode && StageManager.Instance.StageIndex == 3)
        {
            ShowCaution();
        }
    }

    public void BeginShow()
    {
        Time.timeScale = 0;
    }

    public void EndOfEvent()
    {
        Time.timeScale = 1;
    }

    void ShowCaution()
    {
        _anim.SetTrigger(_showHash);
    }

    public void SkipCaution()
    {
        Time.timeScale = 1;
    }

    void Update()
    {

    }
}
